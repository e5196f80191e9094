// Stand-in for the COM component (component.c) and for the part of the COM runtime that Mono lacks:
// creating the event provider that __cFreeDB_Event's ComEventInterfaceAttribute names.
using System;
using System.Runtime.InteropServices;
namespace FreeDB_AX.Stubs
{
	public sealed class Component
	{
		[DllImport("component")]
		private static extern IntPtr Component_Create();
		[DllImport("component", CharSet = CharSet.Unicode)]
		private static extern int Component_Raise(IntPtr component, int dispid, int number, string text);
		
		public Component()
		{
			m_Pointer = Component_Create();
			Object = Marshal.GetObjectForIUnknown(m_Pointer);
		} // Component
		
		/// <summary>
		/// The component as the runtime holds it.
		/// </summary>
		public readonly object Object;
		
		/// <summary>
		/// Raises event dispid (1 Done ... 8 AllData) and answers how many sinks it reached.
		/// </summary>
		public int Raise(int dispid, int number, string text)
		{
			return Component_Raise(m_Pointer, dispid, number, text);
		} // Raise
		
		/// <summary>
		/// What the runtime does on the first event access: creates the provider that the event
		/// interface names, with the component.
		/// </summary>
		public static __cFreeDB_Event Events(object component)
		{
			ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute) Attribute.GetCustomAttribute(typeof(__cFreeDB_Event), typeof(ComEventInterfaceAttribute));
			return (__cFreeDB_Event) Activator.CreateInstance(attribute.EventProvider, component);
		} // Events
		
		private IntPtr m_Pointer;
	} // Component
} // FreeDB_AX.Stubs
