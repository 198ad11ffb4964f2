/*
 * Adapts an ArcGIS IDockableWindow to IFOGWindow, passing visibility, caption and user data
 * straight through. ShowWindow makes a hidden window float at a fixed screen rectangle before
 * showing it. CloseWindow only hides the window. DisposeWindow drops the reference, after which
 * ShowWindow and CloseWindow do nothing.
 */
using System;
using ESRI.ArcGIS.Framework;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using System.ComponentModel;



namespace FOG.Common
{
	public class FogDockableWindowWrapper : IFOGWindow
	{
		private IDockableWindow m_dockableWindow;
		#region IFOGWindow Members

		public FogDockableWindowWrapper( IDockableWindow dockableWindow )
		{
			m_dockableWindow = dockableWindow;
		}

		public bool IsVisible()
		{
			return m_dockableWindow.IsVisible();
		}

		public void ShowWindow()
		{
			if ( m_dockableWindow != null && !m_dockableWindow.IsVisible() )
			{
				// The position is reset each time the window goes from hidden to shown, so a
				// user's earlier placement is not kept.
				InitDockableWindowPosition( m_dockableWindow );
				m_dockableWindow.Show( true );
			}
		}

		/// <summary>
		/// close windows and clean all connections
		/// </summary>
		public void CloseWindow()
		{
			if ( m_dockableWindow != null && m_dockableWindow.IsVisible() )
			{
				m_dockableWindow.Show( false );
			}
		}

		public object WindowData
		{
			get
			{
				return m_dockableWindow.GetUserData<object>();
			}
		}

		public IDockableWindow AsDockable()
		{
			return m_dockableWindow;
		}

		public virtual void DisposeWindow()
		{
			m_dockableWindow = null;
		}

		public string WindowCaption
		{
			get { return m_dockableWindow.Caption; }
			set { m_dockableWindow.Caption = value; }
		}

		public event CancelEventHandler WindowClosing;

		#endregion

		#region Private Methods

		/// <summary>
		/// Floats the window and moves it to left 200, top 200, size 800 by 600, but only if it is
		/// hidden.
		/// </summary>
		private void InitDockableWindowPosition(IDockableWindow windowAsDockable)
		{
			// Any exception is ignored, so ShowWindow still shows the window, just without this
			// placement.
			try
			{
				if (windowAsDockable != null)
				{
					bool isVisible = windowAsDockable.IsVisible();
					if (!isVisible)
					{
						windowAsDockable.Dock(esriDockFlags.esriDockFloat);
						IWindowPosition dockPositioner = (IWindowPosition)windowAsDockable;
						dockPositioner.Move(200, 200, 800, 600);
					}
				}
			}
			catch (Exception)
			{
				
			}
		}

		#endregion

	}
}
