/*
 * Lays out the axes, the background mark lines and the draw area of one work area, then fits the
 * view port to the draw area and refreshes the axis marks. ResizeSubArea keeps a fixed order. It
 * measures the axes to size the grid and resizes the areas. It takes the view port's device port
 * from the draw area's new bounds and widens the physical port to match that aspect ratio. Only
 * then does it generate the marks and hand them to both axes.
 */
using System.Drawing;
using FOG.GraphControls.AxisArea;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea.Common
{
    class SingleViewPortResizingStrategy
    {
        #region public members

        public BackgroundMarkLinesArea BackgroundMarkLines { get; set; }
        public SimpleXyDrawAreaAdvanced DrawArea { get; set; }
        public Axis AxisX { get; set; }
        public Axis AxisY { get; set; }
        public IViewPort2D ViewPort { get; set; }
        public ICrossSectionWorkAreaSetting Settings { get; set; }
        
        #endregion

        public void ResizeSubArea(ISimpleDrawer simpleDrawer, Rectangle areaBoundary)
        {
            int axisYWidth = AxisY.GetRequiredWidth(simpleDrawer);
            int axisXWidth = AxisX.GetRequiredWidth(simpleDrawer);
            // The Y axis width sets the left column, and the X axis width is subtracted from the
            // height to place the bottom row.
            var placementPattern = SubAreaUtils.GetSubArea2X2(areaBoundary, axisYWidth, areaBoundary.Height - axisXWidth);

            ResizeAreasByMatrix(simpleDrawer, placementPattern);
            if (ViewPort != null)
            {
                ((IViewPortDeviceConverter)ViewPort).DevicePort = DrawArea.AreaBoundary;
                ViewPort.PhysicalPort = GetPhysicalPortWithConstrains(ViewPort.PhysicalPort);
            }
            if (Settings != null)
            {
                SetAxises(simpleDrawer, Settings.AxisX.Text.Font.Font, Settings.AxisY.Text.Font.Font);
            }
        }

        protected virtual void ResizeAreasByMatrix(ISimpleDrawer simpleDrawer, Rectangle[,] placementPattern)
        {
            // The background lines and the draw area are given the same cell.
            BackgroundMarkLines.Resize(placementPattern[0, 1], simpleDrawer);

            AxisX.Resize(placementPattern[1, 1], simpleDrawer);
            AxisY.Resize(placementPattern[0, 0], simpleDrawer);

            DrawArea.Resize(placementPattern[0, 1], simpleDrawer);
        }
        public virtual IDomain2D GetPhysicalPortWithConstrains(IDomain2D physicalPortExtent)
        {
            if (AxisX.Unit != AxisY.Unit)
            {
                // With different units the two axes may scale independently, so the extent is
                // returned unchanged.
                return physicalPortExtent;
            }
            // Read after ResizeSubArea has set it from the draw area bounds.
            var viewPortRect = ((IViewPortDeviceConverter)ViewPort).DevicePort;
            if (viewPortRect.Width <= 0 || viewPortRect.Height <= 0)
            {
                return physicalPortExtent;
            }
            // With equal units both axes keep one scale, so the physical side that is short for
            // the device ratio is widened about its center and never shrunk. For example, a 200 by
            // 100 device port (ratio 2) with a 10 by 10 physical port makes SizeX 20 and moves
            // MinX left by 5.
            double viewPortPropotion = (double)viewPortRect.Width / (double)viewPortRect.Height;
            double phisPData = physicalPortExtent.SizeX / physicalPortExtent.SizeY;
            if (viewPortPropotion == phisPData)
            {
                return physicalPortExtent;
            }
            else if (viewPortPropotion > phisPData)
            {
                double newSizeX = physicalPortExtent.SizeY * viewPortPropotion;
                double newMinX = physicalPortExtent.MinX - (newSizeX - physicalPortExtent.SizeX) / 2;
                return new Domain2D(newMinX, physicalPortExtent.MinY,
                    newSizeX, physicalPortExtent.SizeY);
            }
            else
            {
                double newSizeY = physicalPortExtent.SizeX / viewPortPropotion;
                double newMinY = physicalPortExtent.MinY - (newSizeY - physicalPortExtent.SizeY) / 2;
                return new Domain2D(physicalPortExtent.MinX, newMinY,
                    physicalPortExtent.SizeX, newSizeY);
            }
        }

        private void SetAxises(ISimpleDrawer simpleDrawer, Font fontX, Font fontY)
        {
            if (ViewPort == null)
            {
                return;
            }
            // The axis units serve as the axis text; the mark arrays filled by this call are then
            // handed to the axes that exist.
            ViewPort.GenerateMarks(simpleDrawer, fontX, fontY, AxisX.Unit, AxisY.Unit);
            if (AxisX != null)
                AxisX.ArrayMarks = ViewPort.AxisMarkX;
            if (AxisY != null)
                AxisY.ArrayMarks = ViewPort.AxisMarkY;
            if (AxisX != null)
                AxisX.ArraySignedMarks = ViewPort.SignedAxisMarkX;
            if (AxisY != null)
                AxisY.ArraySignedMarks = ViewPort.SignedAxisMarkY;
        }
    }
}
