/*
 * Shows a FormTimeSeriesViewer, which the constructor creates, in a dialog window behind
 * IFOGTimeViewerWindow. Assigning ViewerControl moves the OnWindowCloseRequested subscription from
 * the old viewer to the new one, so a close request from the active viewer closes the dialog.
 * Disposal removes that subscription first.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.GraphControls;
using FOG.Interfaces;

namespace FOG.GraphControls.Controls.TS
{
    class TSViewerWindowDialog : FOGWindowDialog, IFOGTimeViewerWindow
    {
        public TSViewerWindowDialog() : base(new FormTimeSeriesViewer())
        { }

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
                if (window != null)
                {
                    // The old viewer is unsubscribed before the form gets the new one; when
                    // WindowData is not a FormTimeSeriesViewer, nothing changes.
                    RemoveEventSubscription();
                    window.Viewer = value;
                    if (value != null)
                    {
                        window.Viewer.OnWindowCloseRequested += Viewer_OnWindowCloseRequested;
                    }
                }
            }
        }

        public override void DisposeWindow()
        {
            RemoveEventSubscription();
            base.DisposeWindow();
        }

        /// <summary>
        /// Failures while unsubscribing are swallowed, so disposal continues even when the viewer
        /// cannot be reached.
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
