/*
 * Maps one pipe from world coordinates into device pixels through an IViewPortDeviceConverter and
 * draws it, and fills the area between a result curve and the pipe. The constructor caches
 * device-space end points and levels via InitDrawingParameters. The interpolation helpers and
 * ConvertToDrawingPipe read those cached values. DrawPipe and FillPipe build their geometry from
 * those helpers, so InitDrawingParameters must be called again whenever the pipe or the viewport
 * changes. ResultCurveSegment carries the curve piece that FillPipe clips against the pipe
 * outline.
 */
using System.Drawing;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
    public class DrawingPipe
    {
        #region Filds

        private readonly IViewPortDeviceConverter m_viewPortConverter;

        /// <summary>
        /// Full device width of the pipe, before the manhole inset; the level interpolators divide
        /// by this, not by the inset span.
        /// </summary>
        private int m_drawLength;

        /// <summary>
        /// Cached device Y of the pipe's top and bottom at each end, filled by
        /// InitDrawingParameters.
        /// </summary>
        private int m_drawFromPointTopY;
        private int m_drawToPointTopY;

        private int m_drawFromPointBottomY;
        private int m_drawToPointBottomY;

        #endregion

        #region Constructor        

        /// <summary>
        /// Pipe and the converter are assigned first because InitDrawingParameters reads both.
        /// </summary>
        public DrawingPipe(ISimpleDrawer simpleDrawer, IPipeObject pipe, IViewPortDeviceConverter viewPortConverter)
        {
            Pipe = pipe;
            m_viewPortConverter = viewPortConverter;
            InitDrawingParameters(simpleDrawer);
        }

        /// <summary>
        /// Shrinks the drawn span by one manhole width at each end. Example: FixUpX maps to 100 px,
        /// width 5, length 40 px gives FromPointDrawX 105 and ToPointDrawX 105 + 40 - 10 = 135.
        /// </summary>
        public void InitDrawingParameters(ISimpleDrawer simpleDrawer)
        {
            int MWidth = DrawGp.Complex.GetManholeWidth(simpleDrawer);
            m_drawLength = m_viewPortConverter.ConvertToDeviceIntervalX(Pipe.Length);
            
            FromPointDrawX = m_viewPortConverter.ConvertToDeviceX(Pipe.FixUpX) + MWidth;
            ToPointDrawX = FromPointDrawX + m_drawLength - 2 * MWidth;
            
            // When the pipe is shorter than two manhole widths, the ends cross; both collapse to
            // their midpoint. Example: 105 and 103 become 104 and 104.
            if (FromPointDrawX > ToPointDrawX)
            {
                var middle = (FromPointDrawX + ToPointDrawX) / 2;
                ToPointDrawX = FromPointDrawX = middle;
            }

            m_drawFromPointTopY = m_viewPortConverter.ConvertToDeviceY(Pipe.FromLevelTop);
            m_drawFromPointBottomY = m_viewPortConverter.ConvertToDeviceY(Pipe.FromLevelBottom);

            m_drawToPointTopY = m_viewPortConverter.ConvertToDeviceY(Pipe.ToLevelTop);
            m_drawToPointBottomY = m_viewPortConverter.ConvertToDeviceY(Pipe.ToLevelBottom);
        }

        #endregion

        #region Properties

        public IPipeObject Pipe { get; private set; }

        /// <summary>
        /// Not set by the constructor; DrawPipe passes it unchecked to both draw methods, so assign
        /// it before drawing.
        /// </summary>
        public IChangableLinearElementSetting PipeDrawingSettings { get; set; }

        public int FromPointDrawX { get; private set; }
        public int ToPointDrawX { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Interpolates linearly inside the inset span by the fraction of the pipe length. Example:
        /// From 105, To 135, half the length gives 120.
        /// </summary>
        public int GetDisplayXAlongPipe(double distanceAlongPipe)
        {
            double part = distanceAlongPipe / Pipe.Length;
            return DrawGp.Simple.RoundForDrawing(FromPointDrawX*(1 - part) + ToPointDrawX*part);
        }

        /// <summary>
        /// Interpolates device Y by a pixel distance over the full draw length. Example: top Y 200
        /// and 220, length 40, distance 10 gives 205.
        /// </summary>
        public int GetDisplayTopLevelAlongPipe(int distancePixelAlongPipe)
        {
            double part = distancePixelAlongPipe / (double)m_drawLength;
            return DrawGp.Simple.RoundForDrawing(m_drawFromPointTopY * (1 - part) + m_drawToPointTopY * part);
        }

        public int GetDisplayBottomLevelAlongPipe(int distancePixelAlongPipe)
        {
            double part = distancePixelAlongPipe / (double)m_drawLength;
            return DrawGp.Simple.RoundForDrawing(m_drawFromPointBottomY * (1 - part) + m_drawToPointBottomY * part);
        }

        /// <summary>
        /// X is taken relative to FixUpX and mapped into the inset span; Y goes straight through
        /// the converter.
        /// </summary>
        public Point ConvertToDrawingPipe(double x, double y)
        {
            return new Point(GetDisplayXAlongPipe(x - Pipe.FixUpX), m_viewPortConverter.ConvertToDeviceY(y));
        }     

        /// <summary>
        /// Same mapping, but Y is converted with the supplied converter, so another vertical scale
        /// can be used while X stays on this pipe.
        /// </summary>
        public Point ConvertToDrawingPipe(double x, double y, IViewPortDeviceConverter customViewPortConverter)
        {
            return new Point(GetDisplayXAlongPipe(x - Pipe.FixUpX), customViewPortConverter.ConvertToDeviceY(y));
        }

        public void DrawPipe(ISimpleDrawer simpleDrawer, bool drawChangesIfAny)
        {            
            IChangableLinearElementSetting settings = PipeDrawingSettings;
          
            DrawOriginalPipe(simpleDrawer, settings);

            // The changed outline is drawn after the original, so it lies on top.
            if (drawChangesIfAny && Pipe.IsChanged)
                DrawChangedPipe(simpleDrawer, settings);
        }

        /// <summary>
        /// The base class has no outline; derived pipes override these two methods.
        /// </summary>
        public virtual Point[] GetTopOutlinePoints(ISimpleDrawer simpleDrawer, IFOGLineSetting settings)
        {
            return new Point[0];
        }

        public virtual Point[] GetBottomOutlinePoints(ISimpleDrawer simpleDrawer, IFOGLineSetting settings)
        {
            return new Point[0];
        }

        #endregion

        #region Protected & Private Methods

        protected virtual void DrawOriginalPipe(ISimpleDrawer simpleDrawer, IChangableLinearElementSetting settings)
        {
            try
            {
                // A selected pipe uses the selected line style; otherwise the normal one. Top and
                // bottom edges are separate straight lines from FixUpX to FixUpNextX.
                IFOGLineSetting lineSetting = Pipe.IsSelected ? settings.SelectedLine : settings.Line;

                simpleDrawer.DrawLine
                    (
                    ConvertToDrawingPipe(Pipe.FixUpX, Pipe.FromLevelTop),
                    ConvertToDrawingPipe(Pipe.FixUpNextX, Pipe.ToLevelTop),
                    lineSetting
                    );

                simpleDrawer.DrawLine
                   (
                   ConvertToDrawingPipe(Pipe.FixUpX, Pipe.FromLevelBottom),
                   ConvertToDrawingPipe(Pipe.FixUpNextX, Pipe.ToLevelBottom),
                   lineSetting
                   );
            }
            catch
            {
            }            
        }

        protected virtual void DrawChangedPipe(ISimpleDrawer simpleDrawer, IChangableLinearElementSetting settings)
        {
            try
            {
                // Both edges use the changed levels and the ChangedLine style, whatever the
                // selection state.
                simpleDrawer.DrawLine
                            (
                            ConvertToDrawingPipe(Pipe.FixUpX, Pipe.FromLevelTopChanged),
                            ConvertToDrawingPipe(Pipe.FixUpNextX, Pipe.ToLevelTopChanged),
                            settings.ChangedLine
                            );

                simpleDrawer.DrawLine
                  (
                  ConvertToDrawingPipe(Pipe.FixUpX, Pipe.FromLevelBottomChanged),
                  ConvertToDrawingPipe(Pipe.FixUpNextX, Pipe.ToLevelBottomChanged),
                  settings.ChangedLine
                  );
            }
            catch
            {
            }            
        }

        /// <summary>
        /// Fills a polygon bounded above by the curve segment and below by the pipe bottom, clamped
        /// inside the pipe and the visible area. Segments with no X extent draw nothing.
        /// </summary>
        public virtual void FillPipe(ISimpleDrawer simpleDrawer, IFOGAreaSetting areaSetting, ResultCurveSegment curveSegment)
        {
            IPipeObject pipeObject = Pipe;

            if (curveSegment.IsZeroXLength)
                return;

            // Invert changes the caller's segment object, not a copy, so it stays ordered left to
            // right after this call.
            if (curveSegment.IsXInverted)
                curveSegment.Invert();

            // Pipe top and bottom levels in world units at both curve ends, used only for the
            // vertical cull below.
            double fromTopY = pipeObject.GetTopPointAtDistance(curveSegment.FromX - pipeObject.FixUpX);
            double toTopY = pipeObject.GetTopPointAtDistance(curveSegment.ToX - pipeObject.FixUpX);

            double fromBottomY = pipeObject.GetBottomPointAtDistance(curveSegment.FromX - pipeObject.FixUpX);
            double toBottomY = pipeObject.GetBottomPointAtDistance(curveSegment.ToX - pipeObject.FixUpX);

            DrawingLine curveLine = new DrawingLine
                (
                ConvertToDrawingPipe(curveSegment.FromX, curveSegment.FromY),
                ConvertToDrawingPipe(curveSegment.ToX, curveSegment.ToY)
                );

            RectangleF visibleBounds = simpleDrawer.GetVisibleBoundsRectangle();
            // Skips the fill when the curve lies wholly left or right of the visible rectangle.
            if (visibleBounds.Left > curveLine.End.X)
                return;
            if (visibleBounds.Right < curveLine.Start.X)
                return;

            // These checks treat a larger device Y as lower: skip when the whole pipe bottom is
            // above the view, or the whole pipe top is below it.
            if ((visibleBounds.Top > m_viewPortConverter.ConvertToDeviceY(fromBottomY)) 
                && visibleBounds.Top > m_viewPortConverter.ConvertToDeviceY(toBottomY))
                return;
            if ((visibleBounds.Bottom < m_viewPortConverter.ConvertToDeviceY(toTopY))
                && visibleBounds.Bottom < m_viewPortConverter.ConvertToDeviceY(fromTopY))
                return;

            DrawingLine topSide = new DrawingLine
                (
                ConvertToDrawingPipe(pipeObject.FixUpX, pipeObject.FromLevelTop),
                ConvertToDrawingPipe(pipeObject.FixUpNextX, pipeObject.ToLevelTop)
                );

            DrawingLine bottomSide = new DrawingLine
                (
                ConvertToDrawingPipe(pipeObject.FixUpX, pipeObject.FromLevelBottom),
                ConvertToDrawingPipe(pipeObject.FixUpNextX, pipeObject.ToLevelBottom)
                );

            // The curve is clipped to the view first, and both pipe edges are then cut to the
            // curve's clipped X range, so all three lines share their start and end X.
            curveLine.ClipByX(visibleBounds.Left, visibleBounds.Right);
            bottomSide.ClipByX(curveLine.Start.X, curveLine.End.X);
            topSide.ClipByX(curveLine.Start.X, curveLine.End.X);

            // The code treats Point.Empty as no crossing with the top edge.
            Point infPoint = curveLine.GetIntersection(topSide);

            // A crossing at either clipped end adds no vertex; the end-point clamps below already
            // handle that case.
            if ((infPoint.X == curveLine.End.X) || (infPoint.X == curveLine.Start.X))
            {
                infPoint = Point.Empty;
            }
            else
            {
                // A crossing strictly inside the span becomes an extra vertex one pixel below the
                // top edge at that X, so the polygon follows the pipe top.
                if (!infPoint.IsEmpty && infPoint.X > curveLine.Start.X && infPoint.X < curveLine.End.X)
                {
                    int levelTopY = GetDisplayTopLevelAlongPipe(infPoint.X - FromPointDrawX);
                    infPoint.Y = levelTopY + 1;
                }
                else
                {
                    infPoint = Point.Empty;
                }
            }            

            // Each curve end that lies on or above the top edge is pushed one pixel below it, so
            // the fill never covers the top line.
            if (curveLine.Start.Y <= topSide.Start.Y)
                curveLine.SetStartY(topSide.Start.Y + 1);

            if (curveLine.End.Y <= topSide.End.Y)
                curveLine.SetEndY(topSide.End.Y + 1);

            // If both ends lie below the bottom edge, there is nothing inside the pipe to fill.
            if ((curveLine.Start.Y > bottomSide.Start.Y) && (curveLine.End.Y > bottomSide.End.Y))
                return;

            // Only one end is clamped to the bottom edge; the start is checked first.
            if (curveLine.Start.Y > bottomSide.Start.Y)
                curveLine.SetStartY(bottomSide.Start.Y);
            else if (curveLine.End.Y > bottomSide.End.Y)
                curveLine.SetEndY(bottomSide.End.Y);

            int i = 0;

            // Polygon order: bottom start, curve start, optional crossing, curve end, bottom end,
            // giving four or five points.
            Point[] polyPoints = new Point[!infPoint.IsEmpty ? 5 : 4];

            // Bottom vertices are lifted one pixel so the fill stops just above the bottom line.
            Point bsPoint = bottomSide.Start;
            bsPoint.Y -= 1;

            polyPoints[i++] = bsPoint;
            polyPoints[i++] = curveLine.Start;

            if (!infPoint.IsEmpty)
            {
                polyPoints[i++] = infPoint;
            }

            polyPoints[i++] = curveLine.End;

            bsPoint = bottomSide.End;
            bsPoint.Y -= 1;

            polyPoints[i++] = bsPoint;

            simpleDrawer.DrawPolygon(polyPoints, areaSetting);
        }

        #endregion
    }

    /// <summary>
    /// Mutable curve piece in world coordinates; FillPipe reads it and may reorder it.
    /// </summary>
    public class ResultCurveSegment
    {
        #region Constructor

        public ResultCurveSegment(double fromX, double fromY, double toX, double toY)
        {
            FromX = fromX;
            FromY = fromY;
            ToX = toX;
            ToY = toY;
        }

        #endregion

        #region Properties

        public double FromX { get; set; }
        public double FromY { get; set; }

        public double ToX { get; set; }
        public double ToY { get; set; }

        /// <summary>
        /// Exact double equality; a segment whose X ends differ only by rounding still counts as
        /// non-zero.
        /// </summary>
        public bool IsZeroXLength { get { return FromX == ToX; } }

        public bool IsXInverted { get { return FromX > ToX; } }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Swaps both end points, so FromX and ToX change roles together with their Y values.
        /// </summary>
        public void Invert()
        {
            var nX = ToX;
            var nY = ToY;

            ToX = FromX;
            ToY = FromY;
            FromX = nX;
            FromY = nY;
        }
        
        #endregion



    }
}
