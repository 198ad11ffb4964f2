/*
 * Adapts a dockable window that hosts a FormTimeSeriesViewer to IFOGTimeViewerWindow, so the
 * viewer control can be swapped and can close its own window. The wrapper holds one subscription
 * to the current viewer's OnWindowCloseRequested and routes it to CloseWindow. It drops that
 * subscription before a viewer is replaced or the window is disposed.
 */
using System;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.GraphControls;
using FOG.Interfaces;

namespace FOG.GraphControls.Controls.TS
{
    class TSViewerDockableWindowWrapper : FogDockableWindowWrapper, IFOGTimeViewerWindow
    {
        public TSViewerDockableWindowWrapper(IDockableWindow dockableWindow) : base(dockableWindow) { }

        public ITimeSerieViewerControl ViewerControl
        {
            get
            {
                FormTimeSeriesViewer window = base.WindowData as FormTimeSeriesViewer;
                return (window != null ? window.Viewer : null);
            }
            set
            {
                FormTimeSeriesViewer window = base.WindowData as FormTimeSeriesViewer;
                // Unsubscribe from the outgoing viewer before assigning a new one, so a discarded
                // viewer can no longer close this window.
                RemoveEventSubscription();
                if (window != null)
                {
                    window.Viewer = value;
                    if (window.Viewer != null)
                    {
                        window.Viewer.OnWindowCloseRequested += Viewer_OnWindowCloseRequested;
                    }
                }
            }
        }

        public override void DisposeWindow()
        {
            RemoveEventSubscription();
            if (ViewerControl != null)
            {
                // The viewer's data set is cleared before the base class disposes the window.
                ViewerControl.TimeSeriesDataSet = null;
            }
            base.DisposeWindow();
        }

        /// <summary>
        /// Failures while unsubscribing are swallowed, so replacement and disposal go on
        /// regardless.
        /// </summary>
        void RemoveEventSubscription()
        {
            try
            {
                FormTimeSeriesViewer window = base.WindowData as FormTimeSeriesViewer;
                if (window != null && window.Viewer != null)
                {
                    window.Viewer.OnWindowCloseRequested -= Viewer_OnWindowCloseRequested;
                }
            }
            catch { }
        }

        void Viewer_OnWindowCloseRequested(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}
