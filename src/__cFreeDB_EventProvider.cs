/*
 * Bridges COM connection-point events from a source object to .NET delegates for the Done, Error,
 * State, CDDBID, Artist, Album, Track and AllData events. Each add_ method lazily finds the
 * connection point, creates a new sink helper that holds the one handler, and registers it with
 * Advise, keeping the returned cookie. Each remove_ method finds the first helper holding an equal
 * delegate, unregisters it with Unadvise and drops it from the list. When the last helper goes,
 * the connection point is released and the shared state is reset, so a later add starts again from
 * Init. Every add and remove runs under a lock on this instance.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace FreeDB_AX
{
	internal sealed partial class __cFreeDB_EventProvider: __cFreeDB_Event,IDisposable
	{
		/// <summary>
		/// Stores only the container; nothing is found or advised until the first handler is added.
		/// </summary>
		public __cFreeDB_EventProvider(object connectionPointContainer)
		{
			// Casting a COM object to the interface queries for it, so a source without
			// connection-point support fails here with InvalidCastException.
			m_ConnectionPointContainer = (IConnectionPointContainer) connectionPointContainer;
		} // __cFreeDB_EventProvider
		
		/// <summary>
		/// Runs lazily from an add_ method while m_ConnectionPoint is null, and also starts a
		/// fresh, empty helper list.
		/// </summary>
		private void Init()
		{
			IConnectionPoint connectionPoint = null;
			Guid id;
			// FindConnectionPoint takes the interface id by reference, so the GUID is copied into
			// a local first.
			id = typeof(__cFreeDB).GUID;
			m_ConnectionPointContainer.FindConnectionPoint(ref id, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			m_aEventSinkHelpers = new ArrayList();
		} // Init
		
		public void add_Done(__cFreeDB_DoneEventHandler handler)
		{
			// The lock keeps Init, Advise and the list changes together, so two threads cannot
			// both see a null connection point and run Init twice.
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				} // if
				// Each subscription gets its own helper, so adding the same handler twice yields
				// two helpers and two cookies.
				__cFreeDB_SinkHelper helper = new __cFreeDB_SinkHelper();
				int cookie = 0;
				// Advise hands the helper to the COM source as its sink and returns the cookie
				// that Unadvise needs later; if Advise throws, the helper is never stored.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_DoneDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			} // lock(this)
		} // add_Done
		
		/// <summary>
		/// Does nothing if no handler was ever added or all were removed, since the list is null in
		/// both cases.
		/// </summary>
		public void remove_Done(__cFreeDB_DoneEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// The count is taken before the removal; it is used both as the loop bound and
					// for the last-helper test below.
					int numCookies = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numCookies)
					{
						__cFreeDB_SinkHelper helper = ((__cFreeDB_SinkHelper) m_aEventSinkHelpers[index]);
						// Matches with Delegate.Equals, so an equivalent delegate built from the
						// same method and target also matches. Helpers made for other events have
						// a null Done delegate and are skipped.
						if ((helper.m_DoneDelegate != null) && helper.m_DoneDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Because numCookies is the count before RemoveAt, a value of 1 means
							// the list is now empty. With 3 helpers, removing one leaves 2 and
							// keeps the connection point. With 1 helper, it is released and both
							// fields return to null.
							if (numCookies <= 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							} // if
							// Only the first matching helper is removed, so a handler added twice
							// needs two remove calls.
							break;
						} // if
						index++;
					} // while
				} // if
			} // lock(this)
		} // remove_Done
		
		/// <summary>
		/// Same lazy Init and Advise sequence as add_Done, storing the handler in the helper's
		/// Error slot.
		/// </summary>
		public void add_Error(__cFreeDB_ErrorEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				} // if
				__cFreeDB_SinkHelper helper = new __cFreeDB_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_ErrorDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			} // lock(this)
		} // add_Error
		
		/// <summary>
		/// Same search and last-helper release as remove_Done, matching on the Error delegate.
		/// </summary>
		public void remove_Error(__cFreeDB_ErrorEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numCookies = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numCookies)
					{
						__cFreeDB_SinkHelper helper = ((__cFreeDB_SinkHelper) m_aEventSinkHelpers[index]);
						if ((helper.m_ErrorDelegate != null) && helper.m_ErrorDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (numCookies <= 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							} // if
							break;
						} // if
						index++;
					} // while
				} // if
			} // lock(this)
		} // remove_Error
		
		/// <summary>
		/// Registers a State handler through its own helper and cookie.
		/// </summary>
		public void add_State(__cFreeDB_StateEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				} // if
				__cFreeDB_SinkHelper helper = new __cFreeDB_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_StateDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			} // lock(this)
		} // add_State
		
		/// <summary>
		/// Unadvises the first helper whose State delegate equals the handler.
		/// </summary>
		public void remove_State(__cFreeDB_StateEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numCookies = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numCookies)
					{
						__cFreeDB_SinkHelper helper = ((__cFreeDB_SinkHelper) m_aEventSinkHelpers[index]);
						if ((helper.m_StateDelegate != null) && helper.m_StateDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (numCookies <= 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							} // if
							break;
						} // if
						index++;
					} // while
				} // if
			} // lock(this)
		} // remove_State
		
		/// <summary>
		/// Registers a CDDBID handler through its own helper and cookie.
		/// </summary>
		public void add_CDDBID(__cFreeDB_CDDBIDEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				} // if
				__cFreeDB_SinkHelper helper = new __cFreeDB_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_CDDBIDDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			} // lock(this)
		} // add_CDDBID
		
		/// <summary>
		/// Unadvises the first helper whose CDDBID delegate equals the handler.
		/// </summary>
		public void remove_CDDBID(__cFreeDB_CDDBIDEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numCookies = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numCookies)
					{
						__cFreeDB_SinkHelper helper = ((__cFreeDB_SinkHelper) m_aEventSinkHelpers[index]);
						if ((helper.m_CDDBIDDelegate != null) && helper.m_CDDBIDDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (numCookies <= 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							} // if
							break;
						} // if
						index++;
					} // while
				} // if
			} // lock(this)
		} // remove_CDDBID
		
		/// <summary>
		/// Registers an Artist handler through its own helper and cookie.
		/// </summary>
		public void add_Artist(__cFreeDB_ArtistEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				} // if
				__cFreeDB_SinkHelper helper = new __cFreeDB_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_ArtistDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			} // lock(this)
		} // add_Artist
		
		/// <summary>
		/// Unadvises the first helper whose Artist delegate equals the handler.
		/// </summary>
		public void remove_Artist(__cFreeDB_ArtistEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numCookies = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numCookies)
					{
						__cFreeDB_SinkHelper helper = ((__cFreeDB_SinkHelper) m_aEventSinkHelpers[index]);
						if ((helper.m_ArtistDelegate != null) && helper.m_ArtistDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (numCookies <= 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							} // if
							break;
						} // if
						index++;
					} // while
				} // if
			} // lock(this)
		} // remove_Artist
		
		/// <summary>
		/// Registers an Album handler through its own helper and cookie.
		/// </summary>
		public void add_Album(__cFreeDB_AlbumEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				} // if
				__cFreeDB_SinkHelper helper = new __cFreeDB_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_AlbumDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			} // lock(this)
		} // add_Album
		
		/// <summary>
		/// Unadvises the first helper whose Album delegate equals the handler.
		/// </summary>
		public void remove_Album(__cFreeDB_AlbumEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numCookies = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numCookies)
					{
						__cFreeDB_SinkHelper helper = ((__cFreeDB_SinkHelper) m_aEventSinkHelpers[index]);
						if ((helper.m_AlbumDelegate != null) && helper.m_AlbumDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (numCookies <= 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							} // if
							break;
						} // if
						index++;
					} // while
				} // if
			} // lock(this)
		} // remove_Album
		
		/// <summary>
		/// Registers a Track handler through its own helper and cookie.
		/// </summary>
		public void add_Track(__cFreeDB_TrackEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				} // if
				__cFreeDB_SinkHelper helper = new __cFreeDB_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_TrackDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			} // lock(this)
		} // add_Track
		
		/// <summary>
		/// Unadvises the first helper whose Track delegate equals the handler.
		/// </summary>
		public void remove_Track(__cFreeDB_TrackEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numCookies = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numCookies)
					{
						__cFreeDB_SinkHelper helper = ((__cFreeDB_SinkHelper) m_aEventSinkHelpers[index]);
						if ((helper.m_TrackDelegate != null) && helper.m_TrackDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (numCookies <= 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							} // if
							break;
						} // if
						index++;
					} // while
				} // if
			} // lock(this)
		} // remove_Track
		
		/// <summary>
		/// Registers an AllData handler through its own helper and cookie.
		/// </summary>
		public void add_AllData(__cFreeDB_AllDataEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				} // if
				__cFreeDB_SinkHelper helper = new __cFreeDB_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_AllDataDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			} // lock(this)
		} // add_AllData
		
		/// <summary>
		/// Unadvises the first helper whose AllData delegate equals the handler, releasing the
		/// connection point when it was the last one.
		/// </summary>
		public void remove_AllData(__cFreeDB_AllDataEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numCookies = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numCookies)
					{
						__cFreeDB_SinkHelper helper = ((__cFreeDB_SinkHelper) m_aEventSinkHelpers[index]);
						if ((helper.m_AllDataDelegate != null) && helper.m_AllDataDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (numCookies <= 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							} // if
							break;
						} // if
						index++;
					} // while
				} // if
			} // lock(this)
		} // remove_AllData
		/// <summary>
		/// Calls Finalize directly, then SuppressFinalize stops the garbage collector from running
		/// the finalizer again for this object.
		/// </summary>
		public void Dispose()
		{
			Finalize();
			System.GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Set once by the constructor and used by Init each time the connection point must be
		/// found again.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// One sink helper per added handler across all event kinds; null before the first add and
		/// after the last remove.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means not yet found or already released; add_ methods test it to decide whether to
		/// run Init.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;
	} // __cFreeDB_EventProvider
} // FreeDB_AX
