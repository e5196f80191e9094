/*
 * Hooks a console-printing handler to each of the component's eight events, has the component
 * raise each event once by DispId, then unsubscribes every handler and disposes the event object.
 */
using System;
using FreeDB_AX;
using FreeDB_AX.Stubs;
namespace Example
{
	/// <summary>
	/// Subscribes to the eight events of a stand-in component, has it raise each once, prints
	/// what arrives, then unsubscribes and disposes the provider.
	/// </summary>
	internal static class Program
	{
		private static void Main()
		{
			Component component = new Component();
			// The object returned here has the add_ and remove_ methods, and it is later cast to
			// IDisposable, so it must implement both.
			__cFreeDB_Event events = Component.Events(component.Object);
			// Each handler is kept in a local so the same delegate instance can be passed to its
			// remove_ call, because a fresh lambda there would match nothing.
			__cFreeDB_DoneEventHandler done = () => Console.WriteLine("Done");
			__cFreeDB_ErrorEventHandler error = (Description) => Console.WriteLine("Error: " + Description);
			__cFreeDB_StateEventHandler state = (Text) => Console.WriteLine("State: " + Text);
			__cFreeDB_CDDBIDEventHandler cddbid = (ID) => Console.WriteLine("CDDBID: " + ID);
			__cFreeDB_ArtistEventHandler artist = (Name) => Console.WriteLine("Artist: " + Name);
			__cFreeDB_AlbumEventHandler album = (Name) => Console.WriteLine("Album: " + Name);
			__cFreeDB_TrackEventHandler track = (Number, Title) => Console.WriteLine("Track: " + Number + " " + Title);
			__cFreeDB_AllDataEventHandler allData = (Data) => Console.WriteLine("AllData: " + Data);
			events.add_Done(done);
			events.add_Error(error);
			events.add_State(state);
			events.add_CDDBID(cddbid);
			events.add_Artist(artist);
			events.add_Album(album);
			events.add_Track(track);
			events.add_AllData(allData);
			// The first argument picks the event by DispId and only Track uses the second. So 3
			// prints "State: Querying", and 7 with 1 prints "Track: 1 Opening Song".
			component.Raise(3, 0, "Querying");
			component.Raise(4, 0, "7a0b6c0a");
			component.Raise(5, 0, "The Example Band");
			component.Raise(6, 0, "First Album");
			component.Raise(7, 1, "Opening Song");
			component.Raise(8, 0, "7a0b6c0a|The Example Band|First Album|Opening Song");
			component.Raise(2, 0, "No second disc found");
			// Done takes no arguments, so the null text is never printed.
			component.Raise(1, 0, null);
			events.remove_Done(done);
			events.remove_Error(error);
			events.remove_State(state);
			events.remove_CDDBID(cddbid);
			events.remove_Artist(artist);
			events.remove_Album(album);
			events.remove_Track(track);
			events.remove_AllData(allData);
			((IDisposable) events).Dispose();
		} // Main
	} // Program
} // Example
