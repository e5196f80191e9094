using System;
using System.Runtime.InteropServices;
namespace FreeDB_AX
{
	/// <summary>
	/// One sink a subscription: the component calls it through __cFreeDB, and it forwards the
	/// event to the one delegate that is set on it.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class __cFreeDB_SinkHelper: __cFreeDB
	{
		public void Done()
		{
			if (m_DoneDelegate != null)
			{
				m_DoneDelegate();
			} // if
		} // Done
		
		public void Error(string Description)
		{
			if (m_ErrorDelegate != null)
			{
				m_ErrorDelegate(Description);
			} // if
		} // Error
		
		public void State(string Text)
		{
			if (m_StateDelegate != null)
			{
				m_StateDelegate(Text);
			} // if
		} // State
		
		public void CDDBID(string ID)
		{
			if (m_CDDBIDDelegate != null)
			{
				m_CDDBIDDelegate(ID);
			} // if
		} // CDDBID
		
		public void Artist(string Name)
		{
			if (m_ArtistDelegate != null)
			{
				m_ArtistDelegate(Name);
			} // if
		} // Artist
		
		public void Album(string Name)
		{
			if (m_AlbumDelegate != null)
			{
				m_AlbumDelegate(Name);
			} // if
		} // Album
		
		public void Track(int Number, string Title)
		{
			if (m_TrackDelegate != null)
			{
				m_TrackDelegate(Number, Title);
			} // if
		} // Track
		
		public void AllData(string Data)
		{
			if (m_AllDataDelegate != null)
			{
				m_AllDataDelegate(Data);
			} // if
		} // AllData
		
		public int m_dwCookie;
		public __cFreeDB_DoneEventHandler m_DoneDelegate;
		public __cFreeDB_ErrorEventHandler m_ErrorDelegate;
		public __cFreeDB_StateEventHandler m_StateDelegate;
		public __cFreeDB_CDDBIDEventHandler m_CDDBIDDelegate;
		public __cFreeDB_ArtistEventHandler m_ArtistDelegate;
		public __cFreeDB_AlbumEventHandler m_AlbumDelegate;
		public __cFreeDB_TrackEventHandler m_TrackDelegate;
		public __cFreeDB_AllDataEventHandler m_AllDataDelegate;
	} // __cFreeDB_SinkHelper
} // FreeDB_AX
