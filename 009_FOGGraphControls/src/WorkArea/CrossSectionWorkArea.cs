/*
 * Cross-section work area that builds its own children (a background image, background mark lines,
 * two axes and the draw area) and lays them out itself. On each resize it places the children and
 * points the viewport's device port at the draw area. It then widens the physical extent to match
 * the device aspect ratio and regenerates the axis marks for the new scale. Settings are split
 * into parts for the matching children, and construct settings go on to the draw area only.
 */
using System.Drawing;
using FOG.GraphControls.AxisArea;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.Interfaces;
using FOG.GraphControls.WorkArea.Common;
using FOG.Interfaces;

namespace FOG.GraphControls.WorkArea
{
    internal sealed class CrossSectionWorkArea : CrossSectionArea
    {
        private FOG.Interfaces.Settings.ICrossSectionWorkAreaSetting m_settings;

        /// <summary>
        /// Children are added background first and draw area last.
        /// </summary>
        public CrossSectionWorkArea()
        {
            BackgroundMarkLines = new BackgroundMarkLinesArea();
            AxisX = new Axis(TypeAxis.Horizontal);
            AxisY = new Axis(TypeAxis.Vertical);
            DrawArea = new CrossSectionDrawArea();
            Backgroung = new CrossSectionBackgroundArea();
            AddGraphArea(Backgroung);
            AddGraphArea(BackgroundMarkLines);
            AddGraphArea(AxisX);
            AddGraphArea(AxisY);
            AddGraphArea(DrawArea);
            m_resizeSubAreaBeforeDraw = true;
        }

        /// <summary>
        /// Regenerates axis marks from the current viewport scale and the axis fonts and units,
        /// then copies the plain and signed mark arrays into both axes. Nothing happens without a
        /// viewport. It is called at the end of ResizeSubArea, so the marks follow the new ports.
        /// </summary>
        private void SetAxises(ISimpleDrawer simpleDrawer, Font fontX, Font fontY)
        {
            if (m_viewPort != null)
            {
                m_viewPort.GenerateMarks(simpleDrawer, fontX, fontY, AxisX.Unit, AxisY.Unit);
                if (AxisX != null) AxisX.ArrayMarks = ViewPort.AxisMarkX;
                if (AxisY != null) AxisY.ArrayMarks = ViewPort.AxisMarkY;
                if (AxisX != null) AxisX.ArraySignedMarks = ViewPort.SignedAxisMarkX;
                if (AxisY != null) AxisY.ArraySignedMarks = ViewPort.SignedAxisMarkY;
            }
        }

        /// <summary>
        /// Zooms to the data extent widened to the device aspect ratio. With no device port yet, a
        /// 100 by 100 rectangle is used, giving ratio 1, so the extent is made square.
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


        /// <summary>
        /// Keeps the centre of the extent and grows only the side that is too short, so that width
        /// over height matches the device port; the extent never shrinks. For a 200 by 100 device
        /// port (ratio 2) and an extent at MinX 0 with width 10 and height 10 (ratio 1), the new
        /// width is 10 * 2 = 20 and MinX becomes 0 - (20 - 10) / 2 = -5.
        /// </summary>
        protected override IDomain2D GetPhysicalPortWithConstrains(IDomain2D physicalPortExtent)
        {
            Rectangle devicePort = ViewPort.DevicePort;

            var devicePortRatio = (double)devicePort.Width / devicePort.Height;
            var physicalPortRatio = physicalPortExtent.SizeX / physicalPortExtent.SizeY;

            // Exact comparison of doubles; nearly equal ratios still pass through a branch, which
            // then changes the size only slightly.
            if (devicePortRatio == physicalPortRatio) return physicalPortExtent;

            if (devicePortRatio > physicalPortRatio)
            {
                double newSizeX = physicalPortExtent.SizeY * devicePortRatio;
                double newMinX = physicalPortExtent.MinX - (newSizeX - physicalPortExtent.SizeX) / 2;
                return new Domain2D(newMinX, physicalPortExtent.MinY, newSizeX, physicalPortExtent.SizeY);
            }
            else
            {
                double newSizeY = physicalPortExtent.SizeX / devicePortRatio;
                double newMinY = physicalPortExtent.MinY - (newSizeY - physicalPortExtent.SizeY) / 2;
                return new Domain2D(physicalPortExtent.MinX, newMinY, physicalPortExtent.SizeX, newSizeY);
            }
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

        public CrossSectionDrawArea DrawArea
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

        public FOG.Interfaces.Settings.ICrossSectionWorkAreaSetting Settings
        {
            get
            {
                return m_settings;
            }
            // Replacing the settings with a different object disposes the old one. A non-null
            // value is split into its parts for the children, while null only clears the field.
            set
            {
                if (m_settings != null && m_settings != value)
                {
                    ((FOG.Interfaces.Settings.ISettingContainer)m_settings).Dispose();
                }
                m_settings = value;
                if (m_settings != null)
                {
                    TransferSettingsToChildren();
                }
            }
        }

        private void TransferSettingsToChildren()
        {
            BackgroundMarkLines.Settings = m_settings.BackgroundArea;
            DrawArea.MSettings = m_settings.DrawArea;
            AxisX.Settings = m_settings.AxisX;
            AxisY.Settings = m_settings.AxisY;            
            TransferConstructSettingsToChildren();
        }

        /// <summary>
        /// Re-reads Construct from the settings into the inherited field before handing
        /// ConstructSettings to the draw area. Without settings, the current construct settings are
        /// passed on unchanged.
        /// </summary>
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
        /// Splits AreaBoundary at widthY across and at Height minus heightX down; the height for
        /// the X axis is taken from its GetRequiredWidth. The draw area, mark lines and background
        /// share cell [0,1], the Y axis takes [0,0] and the X axis [1,1].
        /// </summary>
        protected override void ResizeSubArea(ISimpleDrawer simpleDrawer)
        {
            int widthY = AxisY.GetRequiredWidth(simpleDrawer);
            int heightX = AxisX.GetRequiredWidth(simpleDrawer);
            Rectangle[,] rectangles = SubAreaUtils.GetSubArea2X2(AreaBoundary, widthY, AreaBoundary.Height - heightX);
            BackgroundMarkLines.Resize(rectangles[0, 1], simpleDrawer);
            AxisX.Resize(rectangles[1, 1], simpleDrawer);
            AxisY.Resize(rectangles[0, 0], simpleDrawer);
            DrawArea.Resize(rectangles[0, 1], simpleDrawer);
            Backgroung.Resize(rectangles[0, 1], simpleDrawer);
            // Must follow DrawArea.Resize, because the device port is taken from the draw area's
            // new bounds. The physical port is then refitted to the new aspect ratio before marks
            // are generated from it.
            if (ViewPort != null)
            {
                ViewPort.DevicePort = DrawArea.AreaBoundary;
                ViewPort.PhysicalPort = GetPhysicalPortWithConstrains(ViewPort.PhysicalPort);
            }
            if (m_settings != null) 
                SetAxises(simpleDrawer, m_settings.AxisX.Text.Font.Font, m_settings.AxisY.Text.Font.Font);
            base.ResizeSubArea(simpleDrawer);
        }
    }
}
