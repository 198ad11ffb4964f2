/*
 * Hosts one time series viewer control, which fills the whole form, and keeps the data set meant
 * for it. LoadData stores a data set even before any viewer exists. Whenever a different viewer is
 * assigned, the previous control is removed and disposed, the new one is docked, and the stored
 * set is pushed into it. Reads of the data go to the viewer when there is one. Help lookup depends
 * on Initialize having supplied the extension.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    /// <summary>
    /// Window Form for the FOG time series viewer.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class FormTimeSeriesViewer : IndependentLocalizableControl, IFOGTimeSeriesViewer
    {
        /// <summary>
        /// Kept here so the data survives viewer swaps and reaches a viewer assigned later.
        /// </summary>
        IFOGTimeSeriesSet m_timeSeriesSet;
        IFogExtension m_fogExtension;
        /// <summary>
        /// The same object as m_viewer, held as a Control for layout and disposal.
        /// </summary>
        Control m_viewerControl;
        ITimeSerieViewerControl m_viewer;

        public FormTimeSeriesViewer()
        {
            InitializeComponent();

            HelpCode = FogHelpCodes.TsViewer;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IFOGTimeSeriesSet TimeSeriesDataSet
        {
            get 
            {
                // When a viewer exists, its current set is reported rather than the stored one.
                return m_viewer != null ? m_viewer.TimeSeriesDataSet : m_timeSeriesSet;
            }
            set 
            {
                m_timeSeriesSet = value;
                if (m_viewer != null)
                {
                    m_viewer.TimeSeriesDataSet = value;
                }
            }
        }

        public ITimeSerieViewerControl Viewer
        {
            get { return m_viewer; }
            set
            {
                Control tmp = value as Control;
                // Assigning the current viewer again does nothing; any other value, null included,
                // replaces it.
                if (m_viewer == null || !m_viewer.Equals(tmp))
                {
                    if (m_viewer != null)
                    {
                        Controls.Remove(m_viewerControl);
                        // The old control is disposed here, so a viewer must not be reused after
                        // it has been replaced.
                        m_viewerControl.Dispose();
                    }

                    this.SuspendLayout();

                    m_viewerControl = tmp;
                    if (m_viewerControl != null)
                    {
                        // 
                        // m_viewerControl
                        // 
                        m_viewerControl.Location = new System.Drawing.Point(0, 0);
                        m_viewerControl.Size = new System.Drawing.Size(ClientSize.Width, ClientSize.Height);
                        m_viewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
                        m_viewerControl.TabIndex = 0;
                        m_viewerControl.Name = "m_viewerControl";
                        this.Controls.Add(m_viewerControl);
                    }

                    // A value that is not a Control leaves no viewer, because m_viewer is derived
                    // from the cast control.
                    m_viewer = m_viewerControl as ITimeSerieViewerControl;
                    if (m_viewer != null)
                    {
                        m_viewer.TimeSeriesDataSet = m_timeSeriesSet;
                    }

                    this.ResumeLayout();
                }
            }
        }

        public string Caption
        {
            get { return FOG.Common.Properties.Resources.CAPTION_TIME_SERIES_VIEWER; }
        }

        public void Initialize(IFogApplication fogApplication, ESRI.ArcGIS.Framework.IApplication application)
        {
            // Must run before help is requested, because HelpFactory reads the extension stored
            // here.
            m_fogExtension = fogApplication.ExtensionEnvironment.GetExtension(application);
        }

        public void LoadData(IFOGTimeSeriesSet tsSet)
        {
            TimeSeriesDataSet = tsSet;
        }

        public IFOGTimeSeriesSet CurrentData
        {
            get { return TimeSeriesDataSet; }
        }

        private void FormTimeSeriesViewer_Resize(object sender, EventArgs e)
        {
        }

        protected override IHelpFactory HelpFactory
        {
            get { return m_fogExtension.HelpFactory; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                m_fogExtension = null;
                m_timeSeriesSet = null;
                m_viewer = null;
                m_viewerControl = null;
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
