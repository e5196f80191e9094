/*
 * Declares, for COM interop, the component's dispatch source interface with eight DispId-numbered
 * methods, one delegate per method with the same parameters, and an add_/remove_ interface that
 * ComEventInterface ties to that source interface and to __cFreeDB_EventProvider. Callers
 * subscribe delegates through __cFreeDB_Event, and a call the component makes by DispId reaches
 * the delegates registered for the method with that number.
 */
using System;
using System.Runtime.InteropServices;
namespace FreeDB_AX
{
	/// <summary>
	/// The component's source interface. The component calls these methods on every advised sink,
	/// in this order of DispIds.
	/// </summary>
	[ComImport, Guid("8316087D-2659-4869-8988-BA63B3669059"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface __cFreeDB
	{
		/// <summary>
		/// The interface is IDispatch-based, so calls are matched by these DispId numbers and not
		/// by method position. Component.Raise takes the same numbers, from 1 for Done to 8 for
		/// AllData.
		/// </summary>
		[DispId(1)]
		void Done();
		[DispId(2)]
		void Error(string Description);
		[DispId(3)]
		void State(string Text);
		[DispId(4)]
		void CDDBID(string ID);
		[DispId(5)]
		void Artist(string Name);
		[DispId(6)]
		void Album(string Name);
		/// <summary>
		/// Track is the only method with two parameters, number first, so Raise(7, 12, "é7")
		/// arrives as "Track 12 é7".
		/// </summary>
		[DispId(7)]
		void Track(int Number, string Title);
		[DispId(8)]
		void AllData(string Data);
	} // __cFreeDB
	
	/// <summary>
	/// Each delegate has the same parameters as the interface method named by its suffix, so a
	/// handler gets that method's arguments in the same order.
	/// </summary>
	public delegate void __cFreeDB_DoneEventHandler();
	public delegate void __cFreeDB_ErrorEventHandler(string Description);
	public delegate void __cFreeDB_StateEventHandler(string Text);
	public delegate void __cFreeDB_CDDBIDEventHandler(string ID);
	public delegate void __cFreeDB_ArtistEventHandler(string Name);
	public delegate void __cFreeDB_AlbumEventHandler(string Name);
	public delegate void __cFreeDB_TrackEventHandler(int Number, string Title);
	public delegate void __cFreeDB_AllDataEventHandler(string Data);
	
	/// <summary>
	/// The runtime finds the provider of a component's events through this attribute and
	/// creates it with the component.
	/// </summary>
	[ComEventInterface(typeof(__cFreeDB), typeof(__cFreeDB_EventProvider))]
	public interface __cFreeDB_Event
	{
		/// <summary>
		/// Each add_/remove_ pair serves one method of __cFreeDB. Adding the same delegate twice
		/// makes it run twice, and removing one that was never added changes nothing.
		/// </summary>
		void add_Done(__cFreeDB_DoneEventHandler handler);
		void remove_Done(__cFreeDB_DoneEventHandler handler);
		void add_Error(__cFreeDB_ErrorEventHandler handler);
		void remove_Error(__cFreeDB_ErrorEventHandler handler);
		void add_State(__cFreeDB_StateEventHandler handler);
		void remove_State(__cFreeDB_StateEventHandler handler);
		void add_CDDBID(__cFreeDB_CDDBIDEventHandler handler);
		void remove_CDDBID(__cFreeDB_CDDBIDEventHandler handler);
		void add_Artist(__cFreeDB_ArtistEventHandler handler);
		void remove_Artist(__cFreeDB_ArtistEventHandler handler);
		void add_Album(__cFreeDB_AlbumEventHandler handler);
		void remove_Album(__cFreeDB_AlbumEventHandler handler);
		void add_Track(__cFreeDB_TrackEventHandler handler);
		void remove_Track(__cFreeDB_TrackEventHandler handler);
		void add_AllData(__cFreeDB_AllDataEventHandler handler);
		void remove_AllData(__cFreeDB_AllDataEventHandler handler);
	} // __cFreeDB_Event
} // FreeDB_AX
