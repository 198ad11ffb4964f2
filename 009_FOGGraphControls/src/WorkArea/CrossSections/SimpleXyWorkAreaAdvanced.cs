/*
 * Cross-section work area that owns the same five kinds of children as CrossSectionWorkArea but
 * hands layout and the aspect-ratio fit of the physical extent to a SimpleXyResizingStrategy wired
 * to those children. Axis units come from Format. Settings are split among the children and the
 * strategy, and construct settings go on to the draw area. The default extent is the unit square.
 */
using System.Drawing;
using FOG.Common;
using FOG.GraphControls.AxisArea;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.WorkArea.Common;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea.CrossSections
{
    internal sealed class SimpleXyWorkAreaAdvanced : SimpleXySingleViewPortArea
    {
        private ICrossSectionWorkAreaSetting m_settings;
        /// <summary>
        /// Each area owns one strategy instance, and its ViewPort is reassigned from the area
        /// before each use.
        /// </summary>
        private readonly SimpleXyResizingStrategy m_resizingStrategy = new SimpleXyResizingStrategy();

        public SimpleXyWorkAreaAdvanced()
        {
            BackgroundMarkLines = new BackgroundMarkLinesArea();
            AxisX = new Axis(TypeAxis.Horizontal);
            AxisY = new Axis(TypeAxis.Vertical);
            DrawArea = new SimpleXyDrawAreaAdvanced();
            Backgroung = new CrossSectionBackgroundArea();
            AddGraphArea(Backgroung);
            AddGraphArea(BackgroundMarkLines);
            AddGraphArea(AxisX);
            AddGraphArea(AxisY);
            AddGraphArea(DrawArea);
            m_resizeSubAreaBeforeDraw = true;

            // The strategy gets the same child instances that were just added, so its layout
            // applies to the areas that are actually drawn.
            m_resizingStrategy.AxisX = AxisX;
            m_resizingStrategy.AxisY = AxisY;
            m_resizingStrategy.BackgroundMarkLines = BackgroundMarkLines;
            m_resizingStrategy.Backgroung = Backgroung;
            m_resizingStrategy.DrawArea = DrawArea;
        }

        /// <summary>
        /// Without a Format both axis units become empty strings. Units are set after the base
        /// transfer has run.
        /// </summary>
        public override void TransferVisualizableObjectToChildren()
        {
            base.TransferVisualizableObjectToChildren();

            AxisY.Unit = (Format != null) ? Format.UnitY : string.Empty;
            AxisX.Unit = (Format != null) ? Format.UnitX : string.Empty;
        }

        /// <summary>
        /// An empty device port is first set to 100 by 100. The data extent is then fitted to the
        /// aspect ratio by the strategy and zoomed to.
        /// </summary>
        public void ZoomToFullExtent()
        {
            IDomain2D physicalPortExtent = CalculateDataExtent();
            if (ViewPort.DevicePort.IsEmpty)
            {
                NormalizeDeviceViewPort(ViewPort, new Rectangle(0, 0, 100, 100));
            }
            physicalPortExtent = GetPhysicalPortWithConstrains(physicalPortExtent);
            ZoomToPhysicalExtent(ViewPort, physicalPortExtent);
        }

        protected override IDomain2D GetPhysicalPortWithConstrains(IDomain2D physicalPortExtent)
        {
            m_resizingStrategy.ViewPort = ViewPort;
            return m_resizingStrategy.GetPhysicalPortWithConstrains(physicalPortExtent);
        }

        public CrossSectionBackgroundArea Backgroung
        {
            get;
            private set;
        }

        public BackgroundMarkLinesArea BackgroundMarkLines
        {
            get;
            private set;
        }

        public SimpleXyDrawAreaAdvanced DrawArea
        {
            get;
            private set;
        }

        public Axis AxisX
        {
            get;
            private set;
        }

        public Axis AxisY
        {
            get;
            private set;
        }

        public ICrossSectionWorkAreaSetting Settings
        {
            get
            {
                return m_settings;
            }
            // Replacing the settings with a different object disposes the old one, which must
            // implement ISettingContainer. A non-null value sets ConstructSettings before the
            // children and the strategy get their parts; null only clears the field.
            set
            {
                if (m_settings != null && m_settings != value)
                {
                    ((ISettingContainer)m_settings).Dispose();
                }

                m_settings = value;
                if (m_settings != null)
                {
                    ConstructSettings = m_settings.Construct;

                    TransferSettingsToChildren();
                }
            }
        }


        /// <summary>
        /// Besides the children, the strategy receives the whole settings object.
        /// </summary>
        private void TransferSettingsToChildren()
        {
            BackgroundMarkLines.Settings = Settings.BackgroundArea;
            DrawArea.Settings = Settings.DrawArea;
            AxisX.Settings = Settings.AxisX;
            AxisY.Settings = Settings.AxisY;
            m_resizingStrategy.Settings = Settings;
            TransferConstructSettingsToChildren();
        }

        public override void TransferConstructSettingsToChildren()
        {
            if (m_settings != null)
            {
                m_constructSettings = m_settings.Construct;
            }

            if (DrawArea != null)
            {
                DrawArea.ConstructSettings = ConstructSettings;
            }
        }

        /// <summary>
        /// Points the strategy at the current viewport, lets it lay out all children within
        /// AreaBoundary, then runs the base resize.
        /// </summary>
        protected override void ResizeSubArea(ISimpleDrawer simpleDrawer)
        {
            m_resizingStrategy.ViewPort = ViewPort;
            m_resizingStrategy.ResizeSubArea(simpleDrawer, AreaBoundary);

            base.ResizeSubArea(simpleDrawer);
        }

        /// <summary>
        /// Domain2D takes minimum X, minimum Y, width and height, so this extent spans 0 to 1 on
        /// both axes.
        /// </summary>
        protected override IDomain2D DefaultExtent
        {
            get { return new Domain2D(0, 0, 1, 1); }
        }

    }
}
