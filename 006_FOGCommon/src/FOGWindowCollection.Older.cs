/*
 * Holds a set of IFOGWindow instances with one main window and one current window, and shows,
 * hides and disposes them together. Subclasses supply CreateNewWindow and seed the list through
 * Init. MainWindow and ShowWindow create a window on demand when the list is empty, which relies
 * on CreateNewWindow adding the new window to AvailableWindows. CurrentWindow falls back to
 * MainWindow until it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using ESRI.ArcGIS.Framework;

namespace FOG.Common
{
    public abstract class FOGWindowCollection : IFOGWindowCollection, IDisposable
    {
        private IFOGWindow m_mainWindow;
        private IList<IFOGWindow> m_windows = new List<IFOGWindow>();
        private IFOGWindow m_currentWindow;

        #region IFOGWindowCollection Members

        /// <summary>
        /// Resolved lazily: an explicitly set window wins, then the first listed window, and
        /// otherwise a newly created one. The result is cached in m_mainWindow.
        /// </summary>
        public IFOGWindow MainWindow
        {
            get
            {
                if(m_mainWindow == null)
                {
                    if(!IsEmpty)
                    {
                        m_mainWindow = m_windows[0];
                    }
                    else
                    {
                        m_mainWindow = CreateNewWindow(); 
                    }
                }

                return m_mainWindow;
            }
            set
            {
                m_mainWindow = value;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return AvailableWindows.Count == 0;
            }
        }

        /// <summary>
        /// Returns the live list, so callers that add or remove windows change the collection
        /// directly.
        /// </summary>
        public IList<IFOGWindow> AvailableWindows
        {
            get
            {
                return m_windows;
            }
        }

        /// <summary>
        /// Should create the new window which should be added to <see cref="AvailableWindows"/>, set as <see cref="CurrentWindow"/>, 
        /// but not shown immediately.
        /// </summary>
        /// <returns></returns>
        public abstract IFOGWindow CreateNewWindow();

        /// <summary>
        /// The setter accepts any window, including one not in AvailableWindows. Setting null
        /// brings back the fallback to MainWindow.
        /// </summary>
        public IFOGWindow CurrentWindow
        {
            get
            {
                if(m_currentWindow != null)
                {
                    return m_currentWindow;
                }

                return MainWindow;
            }
            set
            {
                m_currentWindow = value;
            }
        }

        public bool IsAnyWindowVisible()
        {
            foreach (IFOGWindow window in m_windows)
            {
                if (window.IsVisible())
                {
                    return true;
                }
            }

            return false;
        }

        public void HideAllWindows()
        {
            foreach (IFOGWindow item in m_windows)
            {
                if (item.IsVisible())
                {
                    item.CloseWindow();
                }
            }
        }

        public void HideAllWindowsButNotMain()
        {
            foreach (IFOGWindow item in m_windows)
            {
                // Compared with Equals against MainWindow, which may be created at this point if
                // it was never resolved.
                if (!item.Equals(MainWindow))
                {
                    if (item.IsVisible())
                    {
                        item.CloseWindow();
                    }
                }
            }
        }

        public void ShowCurrentWindow()
        {
            ShowWindow(-1);
        }

        public void ShowMainWindow()
        {
            ShowWindow(0);
        }
        
        public void ShowLastWindow()
        {
            // When the list is empty, Count - 1 is -1, so this shows the current window, which is
            // the one that ShowWindow has just created.
            ShowWindow(AvailableWindows.Count - 1);
        }

        /// <summary>
        /// The id selects the window: a negative id means CurrentWindow and 0 to Count-1 is a list
        /// index. Any larger id falls back to MainWindow. Index 0 is the first listed window, which
        /// can differ from MainWindow if the setter was used. Exceptions are swallowed.
        /// </summary>
        private void ShowWindow(int id)
        {
            try
            {
                if (IsEmpty)
                {
                    // This overwrites any main window set through the setter, so the window that
                    // was just created becomes the main one.
                    m_mainWindow = CreateNewWindow();
                }

                if (id < 0)
                {
                    CurrentWindow.ShowWindow();
                }
                else if (id < AvailableWindows.Count)
                {
                    AvailableWindows[id].ShowWindow();
                }
                else
                {
                    MainWindow.ShowWindow();
                }
            }
            catch (Exception)
            {
                // Hide all exception to ensure that program would continie work
            }

        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Windows are hidden before their references are dropped, because DisposeWindow on a
        /// wrapper does not hide anything. Both cached windows are then cleared so they no longer
        /// point to disposed windows.
        /// </summary>
        public virtual void Dispose()
        {
            HideAllWindows();

            foreach (IFOGWindow item in m_windows)
            {
                item.DisposeWindow();
            }
            m_windows.Clear();
            m_currentWindow = null;
            m_mainWindow = null;
        }

        #endregion

        /// <summary>
        /// Registers the window as main and as the first list entry, so index 0 and MainWindow
        /// agree at that point.
        /// </summary>
        protected void Init(IFOGWindow mainWindow)
        {
            m_mainWindow = mainWindow;
            m_windows.Add(m_mainWindow);
        }

        protected void Init(IDockableWindow dockableWindow)
        {
            Init(new FOGDockableWindowWrapper(dockableWindow));
        }
    }
}
