/*
 * Single time-series work area: it builds a background mark-lines area, a horizontal and a
 * vertical axis and an advanced XY draw area, registers them as child areas, and hands the same
 * instances to a SingleTimeSerieResizingStrategy. Assigning Settings passes each part of the
 * cross-section settings to its child and to the strategy. Transferring the visualizable object
 * marks the view port's X axis as time and copies units and the time converter from Format. Before
 * the strategy resizes sub-areas or constrains an extent, it is given the current ViewPort.
 */
using System.Drawing;
using FOG.GraphControls.AxisArea;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.WorkArea.Common;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea.TimeSeries
{
    class SingleTimeSeriesWorkArea : SimpleXySingleViewPortArea
    {
        /// <summary>
        /// Created at field initialization so the constructor can give it the child areas right
        /// after creating them.
        /// </summary>
        private SingleTimeSerieResizingStrategy m_resizingStrategy = new SingleTimeSerieResizingStrategy();

        #region Constructors

        public SingleTimeSeriesWorkArea() : base()
        {
            BackgroundMarkLines = new BackgroundMarkLinesArea();
            AxisX = new Axis(TypeAxis.Horizontal, 2);
            AxisY = new Axis(TypeAxis.Vertical);
            DrawArea = new SimpleXyDrawAreaAdvanced();
          
            AddGraphArea(BackgroundMarkLines);
            AddGraphArea(AxisX);
            AddGraphArea(AxisY);
            AddGraphArea(DrawArea);
            m_resizeSubAreaBeforeDraw = true;

            // The strategy holds these same child instances, so its resizing acts directly on the
            // areas drawn by this work area.
            m_resizingStrategy.AxisX = AxisX;
            m_resizingStrategy.AxisY = AxisY;
            m_resizingStrategy.BackgroundMarkLines = BackgroundMarkLines;
            m_resizingStrategy.DrawArea = DrawArea;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [draw points].
        /// </summary>
        /// <value><c>true</c> if [draw points]; otherwise, <c>false</c>.</value>
        public bool DrawPoints
        {
            get { return DrawArea.DrawPoints; }
            set { DrawArea.DrawPoints = value; }
        }
        #endregion

        #region Methods       

        /// <summary>
        /// Transfers the visualizable object to the children area.
        /// </summary>
        public override void TransferVisualizableObjectToChildren()
        {
            base.TransferVisualizableObjectToChildren();
            // The cast below throws an InvalidCastException when Format is set but is not an
            // IFogTimeSeriesTableLayout; without Format, the converter is cleared.
            ViewPort.IsTimeAxisX = true;
            AxisY.Unit = Format != null ? Format.UnitY : string.Empty;
            AxisX.Unit = Format != null ? Format.UnitX : string.Empty;
            ViewPort.TimeInfoConverter = Format != null ?
                ((IFogTimeSeriesTableLayout)Format).TimeConverter : null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the background area.
        /// </summary>
        /// <value>The background area.</value>
        public BackgroundMarkLinesArea BackgroundMarkLines { get; private set; }

        /// <summary>
        /// Gets or sets the draw area.
        /// </summary>
        /// <value>The draw area.</value>
        public SimpleXyDrawAreaAdvanced DrawArea { get; private set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// An empty device port is first normalized to the same 3600 by 1 rectangle used as
        /// DefaultExtent, so the zoom has a non-empty device port to map onto. The data extent then
        /// passes through the strategy, which returns it unchanged.
        /// </summary>
        public void ZoomToFullExtent()
        {
            IDomain2D extent = CalculateDataExtent();
            if (ViewPort.DevicePort.IsEmpty)
            {
                NormalizeDeviceViewPort(ViewPort, new Rectangle(0, 0, 3600, 1));
            }
            extent = GetPhysicalPortWithConstrains(extent);
            ZoomToPhysicalExtent(ViewPort, extent);
        }

        /// <summary>
        /// Gets the physical port with constrains.
        /// </summary>
        /// <param name="physicalPortExtent">The physical port extent.</param>
        /// <returns></returns>
        protected override IDomain2D GetPhysicalPortWithConstrains(IDomain2D physicalPortExtent)
        {
            // Assigned on every call so that the strategy always works on the current view port.
            m_resizingStrategy.ViewPort = ViewPort;
            return m_resizingStrategy.GetPhysicalPortWithConstrains(physicalPortExtent);
        }

        /// <summary>
        /// Transfers the construct settings to the children.
        /// </summary>
        public override void TransferConstructSettingsToChildren()
        {
            // Construct settings are refreshed only when Settings is set; otherwise the previous
            // m_constructSettings value is passed on.
            if (Settings != null)
            {
                m_constructSettings = Settings.Construct;
            }

            if (DrawArea != null)
            {
                DrawArea.ConstructSettings = ConstructSettings;
            }
        }

        protected override void ResizeSubArea(ISimpleDrawer simpleDrawer)
        {
            // The strategy lays out the child areas inside AreaBoundary before the base resize
            // runs.
            m_resizingStrategy.ViewPort = ViewPort;            
            m_resizingStrategy.ResizeSubArea(simpleDrawer, AreaBoundary);
            base.ResizeSubArea(simpleDrawer);
        }
        #endregion

        #region IProfileWorkArea Members
        private ICrossSectionWorkAreaSetting m_settings;

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public ICrossSectionWorkAreaSetting Settings
        {
            get
            {
                return m_settings;
            }
            set
            {
                // The old settings object is disposed only when it is replaced by a different
                // instance; assigning null disposes it and skips the transfer to children.
                if (m_settings != null && m_settings != value)
                {
                    m_settings.Dispose();
                }
                m_settings = value;
                if (m_settings != null)
                {
                    TransferSettingsToChildren();
                }
            }
        }

        /// <summary>
        /// Transfers the settings to the children.
        /// </summary>
        private void TransferSettingsToChildren()
        {
            // Each child gets its own section, the strategy gets the whole object, and construct
            // settings are forwarded last.
            BackgroundMarkLines.Settings = Settings.BackgroundArea;
            DrawArea.Settings = Settings.DrawArea;            
            AxisX.Settings = Settings.AxisX;
            AxisY.Settings = Settings.AxisY;
            m_resizingStrategy.Settings = Settings;
            TransferConstructSettingsToChildren();
        }
        #endregion

        /// <summary>
        /// Matches the 3600 by 1 rectangle that ZoomToFullExtent uses to normalize an empty device
        /// port.
        /// </summary>
        protected override IDomain2D DefaultExtent
        {
            get
            {
                return new Domain2D(0, 0, 3600, 1);
            }
        }
    }
}
