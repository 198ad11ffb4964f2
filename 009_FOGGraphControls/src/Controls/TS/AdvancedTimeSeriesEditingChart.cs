using System;
using System.ComponentModel;
using System.Drawing;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.Settings;
using FOG.GraphControls.WorkArea.TimeSeries;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Controls.TS
{
    /// <summary>
    /// Extended chart control for a single time serie drawing with many discharge and stage curves
    /// </summary>
    public class AdvancedTimeSeriesEditingChart : FogSingleVisualizableObjectChart
    {
        private const String SETTING_NAME = "fogCSGraphCtrl";
        private ICSGraphControlSetting m_settings;

        /// <summary>
        /// AdvancedTimeSeriesEditingChart class constructor
        /// </summary>
        public AdvancedTimeSeriesEditingChart()
            : base()
        {
            // WorkArea must exist before InitializeSettings, because the Settings setter writes
            // WorkArea.Settings.
            WorkArea = new SingleTimeSeriesWorkArea();

            InitializeSettings();

            WorkArea.ViewPort = new ViewPort2D();
        }

        /// <summary>
        /// Time serie specific properties
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal SingleTimeSeriesWorkArea WorkArea
        {
            get
            {
                // Null if base.WorkArea is not a SingleTimeSeriesWorkArea; the null checks below
                // depend on this.
                return base.WorkArea as SingleTimeSeriesWorkArea;
            }
            set
            {
                base.WorkArea = value;
            }
        }

        /// <summary>
        /// Gets or sets the settings controlling how the chart works.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICSGraphControlSetting Settings
        {
            get
            {
                if (m_settings == null)
                {
                    InitializeSettings();
                }

                return m_settings;
            }
            set
            {
                m_settings = value;
                // m_settings is already set at this point, so reading Settings here does not
                // re-enter InitializeSettings. Null clears WorkArea.Settings.
                WorkArea.Settings = m_settings == null ? null : Settings.WorkArea;
            }
        }

        private void InitializeSettings()
        {
            // Goes through the setter, so WorkArea receives the new settings as well.
            Settings = new CrossSectionGraphControlSetting(SETTING_NAME);
        }

        /// <summary>
        /// Puts a new object to visualize in this ink
        /// </summary>
        /// <param name="objectToVisualize"><c>IFogVisualizableSpecialObject</c></param>
        protected override void ReloadVisualRepresentation(IFogVisualizableSpecialObject objectToVisualize)
        {
            if (WorkArea != null)
            {
                WorkArea.ObjectToVisualize = objectToVisualize;
            }
        }

        /// <summary>
        /// Forces zooming current view of chart to a full existing extent
        /// </summary>
        protected override void ZoomWorkAreaToFullExtent()
        {
            if (WorkArea != null)
            {
                WorkArea.ZoomToFullExtent();
            }
        }

        /// <summary>
        /// Gets currently edited time serie.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFogTableBasedSpecialItem TimeSerieItem
        {
            get
            {
                // Null when nothing is visualized or the object is not an
                // IFogTableBasedSpecialItem.
                if (ObjectToVisualize == null)
                {
                    return null;
                }

                return ObjectToVisualize.VisualizableObject as IFogTableBasedSpecialItem;
            }
        }

        /// <summary>
        /// Gets or sets whether the npoints of the time series shell be drawn over the lines.
        /// </summary>
        public Boolean DrawPoints
        {
            get
            {
                return WorkArea.DrawPoints;
            }
            set
            {
                WorkArea.DrawPoints = value;
            }
        }

        /// <summary>
        /// Gets the bound where drawing should appear on the Canvas of this drawing control
        /// </summary>
        protected override Rectangle DrawAreaBound
        {
            get
            {
                if (WorkArea == null)
                {
                    // Without a work area, a 1 x 1 bound still gives callers a non-empty
                    // rectangle.
                    return new Rectangle(0, 0, 1, 1);
                }
                return WorkArea.DrawArea.AreaBoundary;
            }
        }
    }
}
