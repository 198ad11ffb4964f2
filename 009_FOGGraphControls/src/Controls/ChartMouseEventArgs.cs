/*
 * Mouse event arguments that carry, besides the screen position, the same point in physical chart
 * coordinates; the XY chart builds them by converting the cursor location through its viewport.
 */
using System.Windows.Forms;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Interfaces;

namespace FOG.GraphControls.Controls
{
    public class ChartMouseEventArgs : MouseEventArgs
    {
        public IPoint2D PhysicalPoint { get; private set; }

        public ChartMouseEventArgs(MouseButtons mouseButtons, int clicks, int x, int y, int delta, double physicalX,
            double physicalY)
            : base(mouseButtons, clicks, x, y, delta)
        {
            PhysicalPoint = new Point2D(physicalX, physicalY);
        }

        public ChartMouseEventArgs(MouseEventArgs mouseEventArgs, IPoint2D physicalPoint)
            : base(mouseEventArgs.Button, mouseEventArgs.Clicks, mouseEventArgs.X, mouseEventArgs.Y, mouseEventArgs.Delta)
        {
            // Stores a new Point2D built from the given point rather than keeping the caller's
            // reference.
            PhysicalPoint = new Point2D(physicalPoint);
        }
    }
}
