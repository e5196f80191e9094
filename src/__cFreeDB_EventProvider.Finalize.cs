using System;
using System.Runtime.InteropServices;
namespace FreeDB_AX
{
	internal sealed partial class __cFreeDB_EventProvider
	{
		/// <summary>
		/// Dispose calls this. When a connection point is held, every helper still in the list is
		/// unadvised and the point is released, as the last remove does, so that a later add runs
		/// Init again. With no point held it does nothing.
		/// </summary>
		public void Finalize()
		{
			lock(this)
			{
				if (m_ConnectionPoint != null)
				{
					int numCookies = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numCookies)
					{
						__cFreeDB_SinkHelper helper = ((__cFreeDB_SinkHelper) m_aEventSinkHelpers[index]);
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
						index++;
					} // while
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				} // if
			} // lock(this)
		} // Finalize
	} // __cFreeDB_EventProvider
} // FreeDB_AX
