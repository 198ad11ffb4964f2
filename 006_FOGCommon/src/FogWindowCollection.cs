using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Framework;
using FOG.Interfaces;

namespace FOG.Common
{
	/// <summary>
	/// Abstract class for working with collections of windows
	/// Contains basic Functionality needed by most windows
	/// </summary>
	public abstract class FogWindowCollection : IFOGWindowCollection, IDisposable
	{
		#region Private Properties

		/// <summary>
		/// List of all (visible and not) windows
		/// </summary>
		private IList<IFOGWindow> m_windows = new List<IFOGWindow>();
		private IFOGWindow m_mainWindow;
		private IFOGWindow m_currentWindow;

		#endregion

		#region Public Properties

		/// <summary>
		/// if main window is not defined then create new one
		/// </summary>
		public IFOGWindow MainWindow
		{
			get
			{
				if ( m_mainWindow == null )
				{
					// Falls back to the first listed window, or creates one when the list is
					// empty. A created window is not added to the list here.
					m_mainWindow = IsEmpty ? CreateNewWindow() : m_windows[0];
				}
				return m_mainWindow;
			}
			set { m_mainWindow = value; }
		}
		/// <summary>
		/// True if list of existing windows is empty
		/// </summary>
		public bool IsEmpty
		{
			get { return ( AvailableWindows.Count == 0 ); }
		}

		/// <summary>
		/// List of all windows
		/// </summary>
		public IList<IFOGWindow> AvailableWindows
		{
			get { return m_windows; }
		}

		/// <summary>
		/// The base returns null, so subclasses that need lazily created windows must override
		/// this.
		/// </summary>
		public virtual IFOGWindow CreateNewWindow()
		{
			return null;
		}

		/// <summary>
		/// If no current then return main window
		/// </summary>
		public IFOGWindow CurrentWindow
		{
			// Falls back to MainWindow, which may create a window.
			get { return m_currentWindow ?? MainWindow; }
			set { m_currentWindow = value; }
		}

		#endregion

		#region Public Methods

		public bool IsAnyWindowVisible()
		{
			return m_windows.Any( window => window.IsVisible() );
		}

		public void HideAllWindows()
		{
			foreach ( IFOGWindow window in m_windows )
			{
				if ( window.IsVisible() )
				{
					window.CloseWindow();
				}
			}
		}
		/// <summary>
		/// This is for windows when main window is always open and needs to stay on the same place, 
		/// but other windows depend on user preference, for example the Design Window
		/// </summary>
		public void HideAllWindowsButNotMain()
		{
			foreach ( IFOGWindow window in m_windows )
			{
				// Compares by Equals with the main window, so the main window stays visible.
				if ( !( window.Equals( MainWindow ) ) && window.IsVisible() )
				{
					window.CloseWindow();
				}
			}
		}

		#endregion

		#region Shows

		/// <summary>
		/// Shows current window only
		/// </summary>
		public void ShowCurrentWindow()
		{
			ShowWindow( -1 );
		}

		/// <summary>
		/// Shows only main window
		/// </summary>
		public void ShowMainWindow()
		{
			ShowWindow( 0 );
		}

		/// <summary>
		/// Shows only last window
		/// </summary>
		public void ShowLastWindow()
		{
			ShowWindow( AvailableWindows.Count - 1 );
		}

		/// <summary>
		/// Shows Specified window
		/// Negative values are interpreted as "always CurrentWindow"
		/// if actual index too big then Shows main Window
		/// </summary>
		/// <param name="id">Index of Window</param>
		private void ShowWindow( int id )
		{
			// An empty collection first creates the main window. A negative id shows the current
			// window, and an id past the end shows the main window. With an empty list,
			// ShowLastWindow passes -1 and so shows the current window. All errors are swallowed.
			try
			{
				if ( IsEmpty )
				{
					m_mainWindow = CreateNewWindow();
				}
				if ( id < 0 )
				{
					CurrentWindow.ShowWindow();
				}
				else if ( id < AvailableWindows.Count )
				{
					AvailableWindows[ id ].ShowWindow();
				}
				else
				{
					MainWindow.ShowWindow();
				}
			}
			catch ( Exception )
			{
			}
		}

		#endregion

		#region Dispose Window code

		public virtual void Dispose()
		{
			// Windows are hidden before they are disposed. Clearing the references means a later
			// MainWindow access creates a new window.
			HideAllWindows();
			foreach ( IFOGWindow window in m_windows )
			{
				window.DisposeWindow();
			}
			m_windows.Clear();
			m_currentWindow = null;
			m_mainWindow = null;
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Initializes the collection with its main window
		/// </summary>
		/// <param name="mainWindow">Dockable or Dialog Window</param>
		protected void Init( IFOGWindow mainWindow )
		{
			// Each call appends, so calling this more than once lists more than one window.
			m_mainWindow = mainWindow;
			m_windows.Add( m_mainWindow );
		}

		/// <summary>
		/// Init by IDockableWindow
		/// </summary>
		/// <param name="dockableWindow"></param>
		protected void Init( IDockableWindow dockableWindow )
		{
			Init( new FogDockableWindowWrapper( dockableWindow ) );
		}
		#endregion
	}
}
