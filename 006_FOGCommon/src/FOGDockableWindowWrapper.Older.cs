/*
 * Wraps an ArcMap dockable window so that it can be handled through the IFOGWindow interface.
 * Showing a hidden window first floats it and moves it to a fixed position, then makes it visible.
 * Hiding only acts when the window is visible. DisposeWindow drops the wrapped reference, and
 * after that ShowWindow and CloseWindow do nothing.
 */
using System;
using ESRI.ArcGIS.Framework;
using FOG.Interfaces;
using FOG.Common;
using System.ComponentModel;

namespace FOG.Common
{
    public class FOGDockableWindowWrapper : IFOGWindow
    {
        private IDockableWindow m_dockableWindow;

        public FOGDockableWindowWrapper(IDockableWindow dockableWindow)
        {
            m_dockableWindow = dockableWindow;
        }

        #region IFOGWindow Members

        public bool IsVisible()
        {
            return m_dockableWindow.IsVisible();
        }

        /// <summary>
        /// Shows the window
        /// </summary>
        public void ShowWindow()
        {
            // A null reference here means DisposeWindow has run or the wrapper was built with
            // null, so the call does nothing.
            if (m_dockableWindow != null)
            {
                if (!m_dockableWindow.IsVisible())
                {
                    // Only now after ArcMap is loaded we can create and set up the nextHubPointsWindow
                    InitDockableWindowPosition(m_dockableWindow);

                    m_dockableWindow.Show(true);
                }
            }
        }

        /// <summary>
        /// Hedes the window if it is not invisicle yet.
        /// </summary>
        public void CloseWindow()
        {
            if (m_dockableWindow != null)
            {
                if (m_dockableWindow.IsVisible())
                {
                    m_dockableWindow.Show(false);
                }
            }
        }

        public object WindowData
        {
            get
            {
                return m_dockableWindow.UserData;
            }
        }

        public IDockableWindow AsDockable()
        {
            return m_dockableWindow;
        }
        #endregion

        #region IDisposable Members

        public virtual void DisposeWindow()
        {
            // Only the reference is cleared; the dockable window itself is not hidden here, so
            // collections call CloseWindow before this.
            m_dockableWindow = null;
        }

        #endregion

        #region IFOGWindow Members

        #region IFOGWindow Members


        public string WindowCaption
        {
            get
            {
                return m_dockableWindow.Caption;
            }
            set
            {
                m_dockableWindow.Caption = value;
            }
        }

        public event CancelEventHandler WindowClosing;

        #endregion

        #endregion
        /// <summary>
        /// Called only just before a hidden window is shown. It docks it as floating and passes
        /// 200, 200, 800, 600 to Move. Any failure, including a failed cast to IWindowPosition, is
        /// swallowed so that Show still runs.
        /// </summary>
        private void InitDockableWindowPosition(IDockableWindow windowAsDockable)
        {
            try
            {
                if (windowAsDockable != null)
                {
                    bool active = windowAsDockable.IsVisible();
                    // A window that is already visible keeps the position the user gave it.
                    if (!active)
                    {
                        windowAsDockable.Dock(ESRI.ArcGIS.Framework.esriDockFlags.esriDockFloat);
                        IWindowPosition position = (IWindowPosition)windowAsDockable;
                        position.Move(200, 200, 800, 600);
                    }
                }
            }
            catch (Exception)
            {
                // Hide all exception to ensure that program would continie work
            }
        }
        
    }
}
