/*
 * Draws a weir as a chamber. The bottom and top outlines are each broken at the pipe's midpoint.
 * Bars run from the crest level to the bottom break and from the chamber level to the top break.
 * The nested CornerPoints computes every device point once from the pipe and its first structure,
 * and both the drawing and the outline-point methods build one. Nothing is drawn and no outline
 * points are returned unless the first structure is a weir with both chamber and crest levels set.
 */
using FOG.GraphControls;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using System.Drawing;

namespace FOG.Project.DorneTia.SpecificObjects.ProfileDrawers
{
    using Interfaces;
    using System;

    class DrawingWeir : DrawingPipe
    {
        public DrawingWeir(ISimpleDrawer simpleDrawer, IPipeObject pipe, IViewPortDeviceConverter viewPortConverter) 
            : base(simpleDrawer, pipe, viewPortConverter)
        {

        }

        bool IsValidStructure
        {
            get
            {
                IWeirStructure weir = Pipe.Structures[0] as IWeirStructure;
                return weir != null && !double.IsNaN(weir.ChamberLevel) && !double.IsNaN(weir.CrestLevel);
            }
        }

        #region Topping and bottoming pipe for CrossSectionControl boundaries

        public override Point[] GetTopOutlinePoints(ISimpleDrawer simpleDrawer, IFOGLineSetting settings)
        {
            // Only the top break point is offered for cross-section boundaries. An invalid weir
            // returns an empty array, not null.
            if (!IsValidStructure)
                return new Point[0];
            // The weir width is four manhole widths, the same width that DrawOriginalPipe uses.
            return new[] { new CornerPoints(this, 4 * DrawGp.Complex.GetManholeWidth(simpleDrawer)).TopBreakPoint };
        }

        public override Point[] GetBottomOutlinePoints(ISimpleDrawer simpleDrawer, IFOGLineSetting settings)
        {
            if (!IsValidStructure)
                return new Point[0];
            return new[] { new CornerPoints(this, 4 * DrawGp.Complex.GetManholeWidth(simpleDrawer)).BottomBreakPoint };
        }

        #endregion

        #region Overriding DrawingObject members

        public override void FillPipe(ISimpleDrawer simpleDrawer, IFOGAreaSetting areaSetting, ResultCurveSegment curveSegment)
        {
            // weir doesn't draw water
        }

        protected override void DrawChangedPipe(ISimpleDrawer simpleDrawer, IChangableLinearElementSetting settings)
        {
        }

        protected override void DrawOriginalPipe(ISimpleDrawer simpleDrawer, IChangableLinearElementSetting settings)
        {
            if (!settings.IsDraw.Value || !IsValidStructure)
                return;

            var drawingLineSettings = Pipe.IsSelected ? settings.SelectedLine : settings.Line;
            var pointsOfInterest = new CornerPoints(this, 4 * DrawGp.Complex.GetManholeWidth(simpleDrawer));

            DrawWeirChamber(simpleDrawer, pointsOfInterest, drawingLineSettings);

            DrawWeirBars(simpleDrawer, pointsOfInterest, drawingLineSettings);
        }

        private static void DrawWeirChamber(ISimpleDrawer simpleDrawer, CornerPoints cornerPoints, IFOGLineSetting lineSettings)
        {
            // Each outline runs start to break to end. Both break points lie at the pipe's
            // midpoint X shifted by half the weir width.
            simpleDrawer.DrawLine(cornerPoints.StartBottomPoint, cornerPoints.BottomBreakPoint, lineSettings);
            simpleDrawer.DrawLine(cornerPoints.BottomBreakPoint, cornerPoints.EndBottomPoint, lineSettings);

            simpleDrawer.DrawLine(cornerPoints.StartTopPoint, cornerPoints.TopBreakPoint, lineSettings);
            simpleDrawer.DrawLine(cornerPoints.TopBreakPoint, cornerPoints.EndTopPoint, lineSettings);
        }

        private void DrawWeirBars(ISimpleDrawer simpleDrawer, CornerPoints cornerPoints, IFOGLineSetting lineSettings)
        {
            // A bar is drawn only when its level lies strictly beyond its break point in device Y.
            // The bottom bar needs the crest Y to be less than the bottom break Y, and the top bar
            // needs the chamber Y to be greater than the top break Y.
            if (cornerPoints.CanDrawBottomBar)
            {       
                Rectangle bottomBarRectangle = cornerPoints.CreateBottomBarRectangle();
                simpleDrawer.DrawRectangle(bottomBarRectangle, lineSettings);
            }
            if (cornerPoints.CanDrawTopBar)
            {
                Rectangle topBarRectangle = cornerPoints.CreateTopBarRectangle();
                simpleDrawer.DrawRectangle(topBarRectangle, lineSettings);          
            }
        }

        #endregion

        private class CornerPoints
        {
            public CornerPoints(DrawingWeir parent, int weirWidth)
            {
                WeirWidth = weirWidth;
                Initialize(parent);
            }

            /// <summary>
            /// The start and end points must be set before TooSmallSpaceForWeir, because it
            /// measures their X distance. WeirWidth must be zeroed before the break points, because
            /// they use it. For example, a width of 20 with a 15 px pipe span sets the width to 0,
            /// so the bars collapse to zero width at the midpoint.
            /// </summary>
            private void Initialize(DrawingWeir drawingWeir) 
            {
                IPipeObject pipe = drawingWeir.Pipe;
                IWeirStructure weir = (IWeirStructure)pipe.Structures[0];

                StartBottomPoint = drawingWeir.ConvertToDrawingPipe(pipe.FixUpX, pipe.FromLevelBottom);
                EndBottomPoint = drawingWeir.ConvertToDrawingPipe(pipe.FixUpNextX, pipe.ToLevelBottom);

                StartTopPoint = drawingWeir.ConvertToDrawingPipe(pipe.FixUpX, weir.FromTopLevel);
                EndTopPoint = drawingWeir.ConvertToDrawingPipe(pipe.FixUpNextX, weir.ToTopLevel);

                if (TooSmallSpaceForWeir())
                    WeirWidth = 0;

                // Halves the pipe span in model X before conversion. The break points take the
                // From levels at this X, not levels interpolated to it.
                double xBreakPoint = (pipe.FixUpX + pipe.FixUpNextX) / 2;
                BottomBreakPoint = GetBottomBreakPoint(drawingWeir, xBreakPoint);

                TopBreakPoint = GetTopBreakPoint(drawingWeir, xBreakPoint);

                MiddleMinLevelPoint = drawingWeir.ConvertToDrawingPipe(xBreakPoint, weir.CrestLevel);

                MiddleMaxLevelPoint = drawingWeir.ConvertToDrawingPipe(xBreakPoint, (double)weir.ChamberLevel);           
            }

            public Point StartBottomPoint { get; private set; }

            public Point EndBottomPoint { get; private set; }

            public Point StartTopPoint { get; private set; }

            public Point EndTopPoint { get; private set; }

            public int WeirWidth { get; private set; }

            public Point BottomBreakPoint { get; private set; }

            public Point TopBreakPoint { get; private set; }

            public Point MiddleMinLevelPoint { get; private set; }

            public Point MiddleMaxLevelPoint { get; private set; }

            public bool CanDrawTopBar
            {
                get
                {
                    return MiddleMaxLevelPoint.Y> TopBreakPoint.Y;
                }
            }
            public bool CanDrawBottomBar
            {
                get
                {
                    return MiddleMinLevelPoint.Y < BottomBreakPoint.Y;
                }
            }

            /// <summary>
            /// The bars are centred on the crest point's X, which is the pipe midpoint. For
            /// example, a midpoint X of 100 with a width of 20 spans 90 to 110.
            /// </summary>
            public int WeirLeftX
            {
                get { return MiddleMinLevelPoint.X - WeirWidth / 2; }
            }
            public int WeirRightX
            {
                get { return MiddleMinLevelPoint.X + WeirWidth / 2; }
            }

            public Rectangle CreateTopBarRectangle()
            {
                // The rectangle starts at the top break Y, and its height is the absolute gap to
                // the chamber level point. The bottom bar starts at the crest Y instead.
                return new Rectangle(WeirLeftX, TopBreakPoint.Y, WeirWidth,  Math.Abs(TopBreakPoint.Y - MiddleMaxLevelPoint.Y));

            }

            public Rectangle CreateBottomBarRectangle()
            {
                return new Rectangle(WeirLeftX, MiddleMinLevelPoint.Y, WeirWidth, Math.Abs(BottomBreakPoint.Y - MiddleMinLevelPoint.Y));                
            }

            public bool TooSmallSpaceForWeir()
            {
                return Math.Abs(EndBottomPoint.X - StartBottomPoint.X) < WeirWidth;
            }

            private Point GetBottomBreakPoint(DrawingWeir drawingWeir, double xBreakPoint)
            {
                IPipeObject pipe = drawingWeir.Pipe;
                Point result = drawingWeir.ConvertToDrawingPipe(xBreakPoint, pipe.FromLevelBottom);
                // Shifts the break to the bars' right edge. For example, a midpoint X of 100 with
                // a width of 20 puts the break at X 110.
                result.X += WeirWidth / 2;

                return result;
            }

            private Point GetTopBreakPoint(DrawingWeir drawingWeir, double xBreakPoint)
            {
                IPipeObject pipe = drawingWeir.Pipe;
                IWeirStructure weir = (IWeirStructure)pipe.Structures[0];
                Point result = drawingWeir.ConvertToDrawingPipe(xBreakPoint, weir.FromTopLevel);
                result.X += WeirWidth / 2;

                return result;
            }
        }
    }
}
