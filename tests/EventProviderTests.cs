/*
 * Checks the event interface against the component from FreeDB_AX.Stubs: each event reaches its
 * own handler with its values, and duplicate adds and single removes count correctly. It also
 * checks that the last removal and Dispose leave nothing subscribed, that a later add connects
 * again, and that an object that is not a connection point container is refused. The int Raise
 * returns is asserted as a count: 8 with all events subscribed, 1 with one handler, 0 after the
 * last removal or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FreeDB_AX;
using FreeDB_AX.Stubs;
using Xunit;
namespace Tests
{
	public class EventProviderTests
	{
		/// <summary>
		/// xUnit creates a new instance of the class for each test, so every test starts with its
		/// own component and an empty list.
		/// </summary>
		private readonly Component m_Component = new Component();
		private readonly List<string> m_Received = new List<string>();
		
		[Fact]
		public void EachEventReachesItsHandlerWithItsValues()
		{
			__cFreeDB_Event events = Component.Events(m_Component.Object);
			events.add_Done(() => m_Received.Add("Done"));
			events.add_Error((Description) => m_Received.Add("Error " + Description));
			events.add_State((Text) => m_Received.Add("State " + Text));
			events.add_CDDBID((ID) => m_Received.Add("CDDBID " + ID));
			events.add_Artist((Name) => m_Received.Add("Artist " + Name));
			events.add_Album((Name) => m_Received.Add("Album " + Name));
			events.add_Track((Number, Title) => m_Received.Add("Track " + Number + " " + Title));
			events.add_AllData((Data) => m_Received.Add("AllData " + Data));
			// DispIds 1 through 8 are raised with 12 as the number and "é" plus the DispId as
			// text. The non-ASCII character checks that strings arrive unchanged, and the expected
			// list shows Done ignoring both values and only Track using 12.
			for (int dispid = 1; dispid <= 8; dispid++)
			{
				Assert.Equal(8, m_Component.Raise(dispid, 12, "é" + dispid));
			} // for
			Assert.Equal(new[] { "Done", "Error é2", "State é3", "CDDBID é4", "Artist é5", "Album é6", "Track 12 é7", "AllData é8" }, m_Received);
		} // EachEventReachesItsHandlerWithItsValues
		
		[Fact]
		public void HandlerAddedTwiceRunsTwiceAndRemovedOnceRunsOnce()
		{
			__cFreeDB_Event events = Component.Events(m_Component.Object);
			__cFreeDB_ArtistEventHandler handler = (Name) => m_Received.Add(Name);
			events.add_Artist(handler);
			events.add_Artist(handler);
			m_Component.Raise(5, 0, "a");
			events.remove_Artist(handler);
			m_Component.Raise(5, 0, "b");
			Assert.Equal(new[] { "a", "a", "b" }, m_Received);
		} // HandlerAddedTwiceRunsTwiceAndRemovedOnceRunsOnce
		
		[Fact]
		public void LastRemovalReleasesThePointAndALaterAddConnectsAgain()
		{
			__cFreeDB_Event events = Component.Events(m_Component.Object);
			__cFreeDB_StateEventHandler handler = (Text) => m_Received.Add(Text);
			// A removal before any add, and the removal of a lambda that was never added, must
			// both be no-ops. A new lambda is a different delegate, so the stored handler stays
			// subscribed.
			events.remove_State(handler);
			events.add_State(handler);
			events.remove_State((Text) => m_Received.Add("never added"));
			Assert.Equal(1, m_Component.Raise(3, 0, "a"));
			events.remove_State(handler);
			Assert.Equal(0, m_Component.Raise(3, 0, "b"));
			// A removal after the last one is also a no-op, and the add that follows connects
			// again, so Raise returns 1.
			events.remove_State(handler);
			events.add_State(handler);
			Assert.Equal(1, m_Component.Raise(3, 0, "c"));
			Assert.Equal(new[] { "a", "c" }, m_Received);
		} // LastRemovalReleasesThePointAndALaterAddConnectsAgain
		
		[Fact]
		public void DisposeDropsEverySubscriptionAtTheComponent()
		{
			__cFreeDB_Event events = Component.Events(m_Component.Object);
			events.add_Done(() => m_Received.Add("Done"));
			events.add_Album((Name) => m_Received.Add(Name));
			((IDisposable) events).Dispose();
			Assert.Equal(0, m_Component.Raise(1, 0, null));
			Assert.Equal(0, m_Component.Raise(6, 0, "a"));
			((IDisposable) events).Dispose();
			events.add_Done(() => m_Received.Add("Done"));
			Assert.Equal(1, m_Component.Raise(1, 0, null));
			Assert.Equal(new[] { "Done" }, m_Received);
		} // DisposeDropsEverySubscriptionAtTheComponent
		
		[Fact]
		public void AnObjectThatIsNotAConnectionPointContainerIsRefused()
		{
			// The InvalidCastException is expected wrapped in TargetInvocationException, the
			// wrapper reflection uses when code it invokes throws.
			TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Component.Events(new object()));
			Assert.IsType<InvalidCastException>(thrown.InnerException);
		} // AnObjectThatIsNotAConnectionPointContainerIsRefused
	} // EventProviderTests
} // Tests
