/*
 * Draws an orifice structure in a profile as lines in place of a pipe. A side orifice is drawn as
 * the pipe line plus an open box at the orifice's bottom line. A bottom orifice is drawn as the
 * pipe line broken by a notch at the pipe's midpoint. Water fill and changed-pipe drawing are
 * suppressed. Drawing requires the pipe's first structure to be an orifice, and a side orifice
 * also needs a bottom line that is not NaN.
 */
using FOG.GraphControls;
using System.Drawing;

namespace FOG.Project.DorneTia.SpecificObjects.ProfileDrawers
{
    using Interfaces;
    using FOG.Interfaces;
    using FOG.Interfaces.Settings;

    class DrawingOrifice : DrawingPipe
    {
        public DrawingOrifice(ISimpleDrawer simpleDrawer, IPipeObject pipe, IViewPortDeviceConverter viewPortConverter) 
            : base(simpleDrawer, pipe, viewPortConverter)
        {

        }

        private bool IsValidStructure
        {
            get
            {
                // Reads Structures[0] without checking the count. A Bottom orifice is valid even
                // with a NaN bottom line, because only the side branch uses that value.
                IOrificeStructure orifice = Pipe.Structures[0] as IOrificeStructure;
                return orifice != null && (orifice.OrificeType == HeOrificeType.Bottom || !double.IsNaN(orifice.BottomLine));
            }
        }

        #region Overriding DrawingObject members

        public override void FillPipe(ISimpleDrawer simpleDrawer, IFOGAreaSetting areaSetting, ResultCurveSegment curveSegment)
        {
            // orifice doesn't draw water
        }

        protected override void DrawChangedPipe(ISimpleDrawer simpleDrawer, IChangableLinearElementSetting settings)
        {
        }

        protected override void DrawOriginalPipe(ISimpleDrawer simpleDrawer, IChangableLinearElementSetting settings)
        {
            if (!settings.IsDraw.Value || !IsValidStructure)
                return;

            IOrificeStructure orifice = (IOrificeStructure)Pipe.Structures[0];

            // draw orifice in view with border
            Point fromDrawPoint = ConvertToDrawingPipe(Pipe.FixUpX, Pipe.FromLevelBottom);
            Point toDrawPoint = ConvertToDrawingPipe(Pipe.FixUpNextX, Pipe.ToLevelBottom);
            // Both sizes come from the manhole width, with integer truncation. For example, a
            // manhole width of 5 gives an orifice width of 20 and a height of (int)(0.75 * 20) =
            // 15.
            int manholeWidth = 4 * DrawGp.Complex.GetManholeWidth(simpleDrawer);
            int orificeHeight = (int)(0.75 * manholeWidth);
			var drawingLineSettings = Pipe.IsSelected ? settings.SelectedLine : settings.Line;
			if (orifice.OrificeType == HeOrificeType.Side)
            {               
                simpleDrawer.DrawLine(fromDrawPoint, toDrawPoint, drawingLineSettings);

                // draw side orifice
                Point orificePoint = ConvertToDrawingPipe((Pipe.FixUpX + Pipe.FixUpNextX) / 2, orifice.BottomLine);
                // The box is centred on the pipe's midpoint X at the bottom line and spans half
                // the width to each side. The three lines run p1 to p2 to p3 to p4, so the side
                // between p4 and p1 stays open.
                Point p1 = new Point(orificePoint.X - manholeWidth / 2, orificePoint.Y - orificeHeight);
                Point p2 = new Point(orificePoint.X - manholeWidth / 2, orificePoint.Y);
                Point p3 = new Point(orificePoint.X + manholeWidth / 2, orificePoint.Y);
                Point p4 = new Point(orificePoint.X + manholeWidth / 2, orificePoint.Y - orificeHeight);

                simpleDrawer.DrawLine(p1, p2, drawingLineSettings);
                simpleDrawer.DrawLine(p2, p3, drawingLineSettings);
                simpleDrawer.DrawLine(p3, p4, drawingLineSettings);
            }
            else
            {
                // The notch sits at the midpoint of both X and the two bottom levels. It is offset
                // by +orificeHeight in Y, the opposite direction to the side orifice's box.
                Point midPoint = ConvertToDrawingPipe((Pipe.FixUpX + Pipe.FixUpNextX) / 2, 
                    (Pipe.FromLevelBottom + Pipe.ToLevelBottom) / 2);
                Point p0 = new Point(midPoint.X - manholeWidth / 2, midPoint.Y);
                Point p1 = new Point(midPoint.X - manholeWidth / 2, midPoint.Y + orificeHeight);
                Point p2 = new Point(midPoint.X + manholeWidth / 2, midPoint.Y + orificeHeight);
                Point p3 = new Point(midPoint.X + manholeWidth / 2, midPoint.Y);

                simpleDrawer.DrawLine(fromDrawPoint, p0, drawingLineSettings);
                simpleDrawer.DrawLine(p0, p1, drawingLineSettings);
                simpleDrawer.DrawLine(p2, p3, drawingLineSettings);
                simpleDrawer.DrawLine(p3, toDrawPoint, drawingLineSettings);
            }
        }

        #endregion
    }
}
