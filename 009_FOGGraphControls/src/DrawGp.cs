/*
 * Groups stateless drawing helpers into four nested classes that send their output through an
 * ISimpleDrawer or a GDI+ Graphics. Simple supplies the shared rounding rule and a diagonal cross.
 * GraphicsObjects builds axis lines, lines at axis marks, hexagonal crossing areas and point
 * symbols, and calls Simple for crosses. Complex turns an X coordinate and two levels into manhole
 * walls, fills and crossing shapes, and reuses GraphicsObjects for the crossing area. Bitmaps
 * creates solid or transparent bitmaps with size clamping and a 1x1 fallback, and draws bitmaps
 * into rectangles. Every drawing method except the first DrawBitmap overload catches and discards
 * exceptions, so one failed shape leaves the rest of the picture drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using ESRI.ArcGIS.Display;
using FOG.Common;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

using System.Windows.Forms;

namespace FOG.GraphControls
{
    /// <summary>
    /// Class that group functions for drawing
    /// </summary>
    public sealed class DrawGp
    {
        /// <summary>
        /// Primitive helpers that the other nested classes and DrawingLine build on.
        /// </summary>
        public sealed class Simple
        {
            /// <summary>
            /// Math.Round without a mode rounds midpoints to the even neighbour, so 2.5 gives 2,
            /// 3.5 gives 4 and -1.5 gives -2, before the cast to int. DrawingLine's clipping also
            /// routes through this method, so both classes snap coordinates by the same rule.
            /// </summary>
            public static int RoundForDrawing(double value)
            {
                return (int)Math.Round(value);
            }

            /// <summary>
            /// Draws cross in rectangle
            /// </summary>
            /// <param name="rectangle">The rectangle.</param>
            /// <param name="simpleDrawer">The simple drawer.</param>
            /// <param name="setting">The setting.</param>
            public static void DrawCross(ISimpleDrawer simpleDrawer, Rectangle rectangle, IFOGLineSetting setting)
            {
                try
                {
                    // Right and Bottom are X+Width and Y+Height, so both diagonals end one pixel
                    // past the last inside pixel. The first line runs from top-left to
                    // bottom-right and the second from top-right to bottom-left.
                    var l1Start = new Point(rectangle.Left, rectangle.Top);
                    var l1End = new Point(rectangle.Right, rectangle.Bottom);

                    var l2Start = new Point(rectangle.Right, rectangle.Top);
                    var l2End = new Point(rectangle.Left, rectangle.Bottom);

                    simpleDrawer.DrawLine(l1Start, l1End, setting);
                    simpleDrawer.DrawLine(l2Start, l2End, setting);
                }
                catch (Exception Ex)
                {}
            }
        }

        /// <summary>
        /// Class that divided by functions that return bitmaps for drawing.
        /// </summary>
        public sealed class Bitmaps
        {
            #region Methods

            /// <summary>
            /// Draws the bitmap.
            /// </summary>
            /// <param name="graphics">The graphics.</param>
            /// <param name="rectangle">The rectangle.</param>
            /// <param name="bitmap">The bitmap.</param>
            internal static void DrawBitmap(Graphics graphics, Rectangle rectangle, Bitmap bitmap)
            {
                // Rectangle.IsEmpty is true only when X, Y, Width and Height are all zero. A
                // rectangle at (5,5) with zero width passes that test, so the explicit width and
                // height checks are what stop a zero-area draw.
                if (
                   (!rectangle.IsEmpty)
                    && (rectangle.Width != 0)
                    && (rectangle.Height != 0)
                )
                {
                    // Shows an info message instead of drawing when the bitmap is at most one
                    // pixel wide (or high) and that dimension is larger than the target
                    // rectangle's.
                    if (
                        (bitmap.Width <= 1 && bitmap.Width > rectangle.Width)
                        ||
                        (bitmap.Height <= 1 && bitmap.Height > rectangle.Height)
                        )
                    {
                        CommonUtils.ShowInfoMessage(null, "Too small image");
                    }
                    else
                    {
                        // This overload stretches the whole bitmap to fill the rectangle, whatever
                        // the bitmap's own size.
                        graphics.DrawImage(
                            bitmap,
                            rectangle);
                    }
                }
            }

            /// <summary>
            /// Unlike the overload above, this one does no size checks. It maps the full source
            /// region, from (0,0) to the bitmap's width and height in pixels, into the rectangle,
            /// applies imageAttributes to the pixels, and drops any exception.
            /// </summary>
            internal static void DrawBitmap(
                Graphics graphics,
                Rectangle rectangle,
                Bitmap bitmap,
                ImageAttributes imageAttributes)
            {
                try
                {
                    graphics.DrawImage(
                        bitmap,
                        rectangle,
                        0,
                        0,
                        bitmap.Width,
                        bitmap.Height,
                        GraphicsUnit.Pixel,
                        imageAttributes);
                }
                catch (Exception Ex)
                {
                }
            }

            /// <summary>
            /// Gets the bitmap.
            /// </summary>
            /// <param name="width">The width.</param>
            /// <param name="height">The height.</param>
            /// <param name="color">The color.</param>
            /// <param name="graphics">The graphics.</param>
            /// <returns></returns>
            private static Bitmap GetBitmap(int width, int height, Color color, Graphics graphics)
            {
                try
                {
                    // Out-of-range sizes are replaced by 1, not clamped to the limit. Width 0 or
                    // -5 becomes 1, and width 40000 also becomes 1, giving a one-pixel-wide bitmap
                    // rather than a 30000-pixel one.
                    if (width <= 0 || width > 30000)
                        width = 1;
                    if (height <= 0 || height > 30000)
                        height = 1;

                    // Passing a Graphics makes the new bitmap take its resolution from that
                    // surface; without one, the default resolution is used.
                    var temp = (graphics == null) ? new Bitmap(width, height) : new Bitmap(width, height, graphics);
                    // Clear paints every pixel with the colour, so the result is a solid or fully
                    // transparent image. The temporary Graphics is disposed here, and the returned
                    // bitmap belongs to the caller.
                    using (var g = Graphics.FromImage(temp))
                        g.Clear(color);
                    return temp;
                }
                catch (Exception Ex)
                {
                    // If creating a larger bitmap fails, a 1x1 transparent bitmap is returned
                    // instead; a failure at 1x1 itself is passed on to the caller.
                    if (width == 1 && height == 1)
                        throw;
                    return GetBitmap(graphics);
                }
            }

            /// <summary>
            /// Gets the bitmap.
            /// </summary>
            /// <param name="graphics">The graphics.</param>
            /// <returns></returns>
            private static Bitmap GetBitmap(Graphics graphics)
            {
                return GetBitmap(1, 1, Color.Transparent, graphics);
            }

            /// <summary>
            /// Gets the bitmap.
            /// </summary>
            /// <param name="rect">The rect.</param>
            /// <param name="color">The color.</param>
            /// <param name="graphics"></param>
            /// <returns></returns>
            private static Bitmap GetBitmap(Rectangle rect, Color color, Graphics graphics )
            {
                // Rectangle.Empty matches only when all four fields are zero. A rectangle with a
                // location but zero size goes on to the sized overload, where the zero sides
                // become 1, so it yields a 1x1 bitmap in the given colour rather than a
                // transparent one.
                if (rect == Rectangle.Empty)
                    return GetBitmap(graphics);
                else
                return GetBitmap(rect.Width, rect.Height, color, graphics);
            }

            /// <summary>
            /// Gets the bitmap.
            /// </summary>
            /// <param name="size">The size.</param>
            /// <param name="color">The color.</param>
            /// <param name="graphics"></param>
            /// <returns></returns>
            private static Bitmap GetBitmap(Size size, Color color, Graphics graphics)
            {
                // Size.Empty is 0x0, which short-cuts to the transparent 1x1 bitmap. A size such
                // as 0x10 is not empty and comes out as a 1x10 bitmap in the given colour.
                if (size != Size.Empty)
                    return GetBitmap(size.Width, size.Height, color, graphics);
                else
                    return GetBitmap(graphics);
            }

            /// <summary>
            /// Gets the transparent bitmap.
            /// </summary>
            /// <param name="width">The width.</param>
            /// <param name="height">The height.</param>
            /// <param name="graphics"></param>
            /// <returns></returns>
            internal static Bitmap GetTransparentBitmap(int width, int height, Graphics graphics)
            {
                // Same size rules as GetBitmap: non-positive or over-30000 sides become 1.
                return GetBitmap(width, height, Color.Transparent, graphics);
            }

            /// <summary>
            /// Gets the transparent bitmap.
            /// </summary>
            /// <param name="graphics">The graphics.</param>
            /// <returns></returns>
            internal static Bitmap GetTransparentBitmap(Graphics graphics)
            {
                // Always a 1x1 transparent bitmap, resolution taken from graphics when it is not
                // null.
                return GetBitmap(graphics);
            }

            /// <summary>
            /// Gets the transparent bitmap.
            /// </summary>
            /// <param name="size">The size.</param>
            /// <param name="graphics"></param>
            /// <returns></returns>
            internal static Bitmap GetTransparentBitmap(Size size, Graphics graphics)
            {
                // A 0x0 size gives the 1x1 bitmap; other sizes go through the clamping rules.
                return GetBitmap(size, Color.Transparent, graphics);
            }

            /// <summary>
            /// Gets the transparent bitmap.
            /// </summary>
            /// <param name="rect">The rect.</param>
            /// <param name="graphics"></param>
            /// <returns></returns>
            internal static Bitmap GetTransparentBitmap(Rectangle rect, Graphics graphics)
            {
                // Rectangle.Empty gives 1x1; otherwise only the rectangle's width and height are
                // used, not its location.
                return GetBitmap(rect, Color.Transparent, graphics);
            }

            /// <summary>
            /// Gets the square transparent bitmap.
            /// </summary>
            /// <param name="size">The size.</param>
            /// <param name="graphics"></param>
            /// <returns></returns>
            internal static Bitmap GetSquareTransparentBitmap(Size size, Graphics graphics)
            {
                // The larger side sets both sides, so 20x35 gives a 35x35 bitmap. A negative
                // larger side still ends up as 1 through GetBitmap's clamping.
                var maxSize = Math.Max(size.Width, size.Height);
                return GetTransparentBitmap(maxSize, maxSize, graphics);
            }

            #endregion
        }


        /// <summary>
        /// Draws geometric building blocks for graphs: mark lines, axis lines with arrows, crossing
        /// areas and point symbols.
        /// </summary>
        public sealed class GraphicsObjects
        {
            #region Methods

            /// <summary>
            /// Draws set line.
            /// </summary>
            /// <param name="simpleDrawer">The simple drawer.</param>
            /// <param name="rect">The rect.</param>
            /// <param name="startX">The start X.</param>
            /// <param name="endX">The end X.</param>
            /// <param name="marks">The marks.</param>
            /// <param name="axisType">Type of the axis.</param>
            /// <param name="setting">The setting.</param>
            internal static void DrawSetLine(ISimpleDrawer simpleDrawer, Rectangle rect, int startX, int endX, IAxisMarkArray marks, TypeAxis axisType, IFOGLineSetting setting)
            {
                try
                {
                    // For a vertical axis each mark is a Y value, and a horizontal line runs from
                    // startX to endX. For a horizontal axis each mark is an X value, and startX
                    // and endX serve as the two Y ends of a vertical line. Any other TypeAxis
                    // value draws nothing.
                    switch (axisType)
                    {
                        case TypeAxis.Vertical:
                            for (int i = 0; i < marks.Count; i++)
                            {
                                simpleDrawer.DrawLine(
                                    new Point(startX, marks[i]),
                                    new Point(endX, marks[i]),
                                    setting);
                            }
                            break;
                        case TypeAxis.Horizontal:
                            for (int i = 0; i < marks.Count; i++)
                            {
                                simpleDrawer.DrawLine(
                                    new Point(marks[i], startX),
                                    new Point(marks[i], endX),
                                    setting);
                            }
                            break;
                    }
                }
                catch (Exception Ex)
                {
                }
            }

            /// <summary>
            /// Draws set line.
            /// </summary>
            /// <param name="simpleDrawer">The simple drawer.</param>
            /// <param name="rect">The rectangle.</param>
            /// <param name="startX">The start X.</param>
            /// <param name="endX">The end X.</param>
            /// <param name="marks">The marks.</param>
            /// <param name="axisType">Type of the axis.</param>
            /// <param name="setting">The setting.</param>
            internal static void DrawSetLine(ISimpleDrawer simpleDrawer,
                Rectangle rect,
                int startX,
                int endX,
                ISignedAxisMarkArray marks,
                TypeAxis axisType,
                IFOGLineSetting setting)
            {
                try
                {
                    switch (axisType)
                    {
                        case TypeAxis.Vertical:
                            for (int i = 0; i < marks.Count; i++)
                            {
                                // A mark line is drawn only when at least one of its two ends lies
                                // in rect. Rectangle.Contains includes the left and top edges but
                                // excludes Right and Bottom, so an end at x == rect.Right counts
                                // as outside.
                                if (rect.Contains(
                                    new Point(startX,
                                              marks[i].Mark))
                                    ||
                                    rect.Contains(new Point(endX,
                                                            marks[i].Mark)))
                                {
                                    simpleDrawer.DrawLine(
                                        new Point(startX, marks[i].Mark),
                                        new Point(endX, marks[i].Mark),
                                        setting);
                                }
                            }
                            break;
                        case TypeAxis.Horizontal:
                            // Mirror of the vertical case, with the mark as X and startX and endX
                            // as the Y ends.
                            for (int i = 0; i < marks.Count; i++)
                            {
                                if (rect.Contains(
                                  new Point(marks[i].Mark,
                                            startX))
                                  ||
                                  rect.Contains(new Point(marks[i].Mark,
                                                          endX)))
                                {
                                    simpleDrawer.DrawLine(
                                        new Point(marks[i].Mark, startX),
                                        new Point(marks[i].Mark, endX),
                                        setting);
                                }
                            }
                            break;


                    }
                }
                catch (Exception Ex)
                {
                }
            }

            

            /// <summary>
            /// Draws the axis line with arrow.
            /// </summary>
            /// <param name="simpleDrawer">The simple drawer.</param>
            /// <param name="rect">The rect.</param>
            /// <param name="axisType">Type of the axis.</param>
            /// <param name="axisDirectionArrowType">Type of the axis direction arrow.</param>
            /// <param name="setting">The setting.</param>
            internal static void DrawAxisLine(
                ISimpleDrawer simpleDrawer,
                Rectangle rect,
                TypeAxis axisType,
                TypeAxisDirectionArrow axisDirectionArrowType,
                IFOGLineSetting setting)
            {
                try
                {
                    // lineUpEnd is always the arrow tip. Both wing lines are drawn from
                    // arrowStart1 and arrowStart2 to it, and the axis itself runs from lineDownEnd
                    // to lineUpEnd.
                    Point lineDownEnd = new Point();
                    Point lineUpEnd = new Point();
                    Point arrowStart1 = new Point();
                    Point arrowStart2 = new Point();

                    int ArrowLength;
                    switch (axisType)
                    {
                        case TypeAxis.Vertical:
                            // Worked example: for rect (0,0,20,100), ArrowLength is 10. The axis
                            // runs down the centre column from (10,100) to the tip (10,0), and the
                            // wings are half an ArrowLength (integer division, 5) to each side.
                            ArrowLength = rect.Width / 2;
                            lineUpEnd.X = rect.X + ArrowLength;
                            lineUpEnd.Y = rect.Y;
                            lineDownEnd.X = rect.X + ArrowLength;
                            lineDownEnd.Y = rect.Y + rect.Height;

                            switch (axisDirectionArrowType)
                            {
                                case TypeAxisDirectionArrow.LeftToRight:
                                    // Wings at (5,10) and (15,10) in the example lie below the tip
                                    // at the top edge, so the head points toward rect.Y.
                                    arrowStart1.X = lineUpEnd.X - ArrowLength / 2;
                                    arrowStart1.Y = lineUpEnd.Y + ArrowLength;
                                    arrowStart2.X = lineUpEnd.X + ArrowLength / 2;
                                    arrowStart2.Y = lineUpEnd.Y + ArrowLength;
                                    break;
                                case TypeAxisDirectionArrow.RightToLeft:
                                    // Wings are placed ArrowLength above the tip, outside the
                                    // rectangle, so the head points the opposite way from
                                    // LeftToRight.
                                    arrowStart1.X = lineUpEnd.X - ArrowLength / 2;
                                    arrowStart1.Y = lineUpEnd.Y - ArrowLength;
                                    arrowStart2.X = lineUpEnd.X + ArrowLength / 2;
                                    arrowStart2.Y = lineUpEnd.Y - ArrowLength;
                                    break;
                                // Any other arrow type collapses both wings onto the tip.
                                default:
                                    arrowStart1 = lineUpEnd;
                                    arrowStart2 = lineUpEnd;
                                    break;
                            }
                            break;
                        case TypeAxis.Horizontal:
                            // Worked example: for rect (0,0,100,20), ArrowLength is 10 and the
                            // axis runs along y = 10 from x = 0 to the tip at x = 100. LeftToRight
                            // then puts the wings at (90,15) and (90,5).
                            ArrowLength = rect.Height / 2;
                            lineDownEnd.X = rect.X;
                            lineDownEnd.Y = rect.Y + ArrowLength;
                            lineUpEnd.X = rect.X + rect.Width;
                            lineUpEnd.Y = rect.Y + ArrowLength;
                            switch (axisDirectionArrowType)
                            {
                                case TypeAxisDirectionArrow.LeftToRight:
                                    arrowStart1.X = lineUpEnd.X - ArrowLength;
                                    arrowStart1.Y = lineUpEnd.Y + ArrowLength / 2;
                                    arrowStart2.X = lineUpEnd.X - ArrowLength;
                                    arrowStart2.Y = lineUpEnd.Y - ArrowLength / 2;
                                    break;
                                case TypeAxisDirectionArrow.RightToLeft:
                                    // The wings are placed ArrowLength to the right of the tip,
                                    // beyond rect's right edge.
                                    arrowStart1.X = lineUpEnd.X + ArrowLength;
                                    arrowStart1.Y = lineUpEnd.Y + ArrowLength / 2;
                                    arrowStart2.X = lineUpEnd.X + ArrowLength;
                                    arrowStart2.Y = lineUpEnd.Y - ArrowLength / 2;
                                    break;
                                default:
                                    arrowStart1 = lineUpEnd;
                                    arrowStart2 = lineUpEnd;
                                    break;
                            }
                            break;
                        // An unknown axis type draws the rectangle's top-left to bottom-right
                        // diagonal, with the wings collapsed onto its end.
                        default:
                            lineDownEnd.X = rect.X;
                            lineDownEnd.Y = rect.Y;
                            lineUpEnd.X = rect.X + rect.Width;
                            lineUpEnd.Y = rect.Y + rect.Height;
                            arrowStart1 = lineUpEnd;
                            arrowStart2 = lineUpEnd;
                            break;
                    }
                    simpleDrawer.DrawLine(lineDownEnd, lineUpEnd, setting);
                    // TypeAxisDirectionArrow.None skips the wings. Other values not handled above
                    // still issue two zero-length lines at the tip.
                    if (axisDirectionArrowType!=TypeAxisDirectionArrow.None)
                    {
                        simpleDrawer.DrawLine(arrowStart1, lineUpEnd, setting);
                        simpleDrawer.DrawLine(arrowStart2, lineUpEnd, setting);
                    }
                }
                catch (Exception Ex)
                {
                }
            }

            /// <summary>
            /// Draws the cross area.
            /// </summary>
            /// <param name="simpleDrawer">The simple drawer.</param>
            /// <param name="location">The location</param>
            /// <param name="width">The width.</param>
            /// <param name="height">The height.</param>
            /// <param name="setting">The setting.</param>
            internal static void DrawCrossArea(ISimpleDrawer simpleDrawer, Point location, int width, int height, IFOGAreaSetting setting)
            {
                try
                {
                    // Worked example: location (10,20), width 6, height 8 gives downPoint 24,
                    // midDownPoint 22, midUpPoint 18, upPoint 16, rightPoint 13 and leftPoint 7.
                    // All halves and quarters use integer division.
                    var downPoint = location.Y + (height / 2);
                    var midDownPoint = location.Y + height / 4;
                    var midUpPoint = location.Y - height / 4;
                    var upPoint = location.Y - (height / 2);

                    var rightPoint = location.X + (width / 2);
                    var leftPoint = location.X - (width / 2);

                    // The six corners go around a hexagon with a point at the top and bottom
                    // centre: right-lower, bottom, left-lower, left-upper, top, right-upper. In
                    // the example these are (13,22), (10,24), (7,22), (7,18), (10,16) and (13,18).
                    var points = new []
                                {
                                    new Point(rightPoint, midDownPoint),
                                    new Point(location.X, downPoint),
                                    new Point(leftPoint, midDownPoint),

                                    new Point(leftPoint, midUpPoint),
                                    new Point(location.X, upPoint),
                                    new Point(rightPoint, midUpPoint),
                                 };

                    // height/2 is 0 for heights from -1 to 1, so all four Y values coincide. The
                    // shape degenerates to a horizontal line from rightPoint to leftPoint, drawn
                    // with the area's border setting instead of a polygon.
                    if (downPoint == upPoint)
                    {
                        simpleDrawer.DrawLine(new Point(rightPoint, downPoint), new Point(leftPoint, upPoint),
                                              setting.Border);
                    }
                    else
                        simpleDrawer.DrawPolygon(points, setting);
                }
                catch (Exception Ex)
                {
                }
            }

            /// <summary>
            /// Draws the symbol.
            /// </summary>
            /// <param name="simpleDrawer">The simple drawer.</param>
            /// <param name="point">The point.</param>
            /// <param name="setting">The setting.</param>
            internal static void DrawSymbol(ISimpleDrawer simpleDrawer, Point point, IFOGSymbolSetting setting)
            {
                try
                {
                    // A null setting draws nothing.
                    if (setting != null)
                    {
                        // The radius setting is divided by the drawer's PointsPerUnit and
                        // truncated. Radius 7 at 2 points per unit gives 3, so the square and
                        // cross box is 6x6 and centred on point.
                        var symbolRadius = (int)(setting.RadiusSymbol.Value / simpleDrawer.PointsPerUnit);
                        var center = new Point(point.X, point.Y);
                        var rectangle = new Rectangle(point.X - symbolRadius, point.Y - symbolRadius,
                            2*symbolRadius, 2*symbolRadius);
                        switch (setting.Symbol)
                        {
                            // Line symbols produce no marker here, and symbol types not listed
                            // also draw nothing.
                            case TypeSymbol.Line:
                                {
                                    break;
                                }

                            case TypeSymbol.Circle:
                                simpleDrawer.DrawCircle(center, symbolRadius, setting.Area);
                                break;
                            case TypeSymbol.Cross:
                                // The cross uses only the area's border line setting; its fill is
                                // not used.
                                Simple.DrawCross(simpleDrawer, rectangle, setting.Area.Border);
                                break;
                            case TypeSymbol.Square:
                                simpleDrawer.DrawRectangle(rectangle, setting.Area);
                                break;
                        }
                    }
                }
                catch (Exception Ex)
                {
                }
            }

            #endregion
        }

        /// <summary>
        /// Draws manhole walls, manhole fills and crossing shapes at a given X between given
        /// levels, sized by GetManholeWidth.
        /// </summary>
        public sealed class Complex
        {
            #region Methods

            /// <summary>
            /// Half-width of a manhole in drawer points, before conversion to units.
            /// </summary>
            private const int MANHOLE_WIDTH = 3;
            private const int DEFAULT_DPI = 90;
            
            /// <summary>
            /// Returns the raw 3 when no drawer is given or PointsPerUnit is exactly 1; otherwise
            /// the drawer converts 3 points into its units.
            /// </summary>
            public static int GetManholeWidth(ISimpleDrawer simpleDrawer)
            {
                if (simpleDrawer==null || simpleDrawer.PointsPerUnit==1)
                {
                    return MANHOLE_WIDTH;       
                }

                return simpleDrawer.ConvertFromPointsToUnits(MANHOLE_WIDTH);

            }


            /// <summary>
            /// Draws the manhole.
            /// </summary>
            /// <param name="simpleDrawer">The simple drawer.</param>
            /// <param name="devicePort">The device port.</param>
            /// <param name="isSelected">if set to <c>true</c> [is selected].</param>
            /// <param name="xCoord">The x coord.</param>
            /// <param name="topLevel">The top level.</param>
            /// <param name="bottomLevel">The bottom level.</param>
            /// <param name="settings">The settings.</param>
            internal static void DrawManhole(
                ISimpleDrawer simpleDrawer,
                Rectangle devicePort,
                bool isSelected,
                int xCoord,
                int topLevel,
                int bottomLevel,
                IFOGManholeSetting settings)
            {
                try
                {
                    var manholeWidth = GetManholeWidth(simpleDrawer);
                    // Two wall lines run from topLevel to bottomLevel, at xCoord minus and plus
                    // the half-width. With width 3 at x = 100 they sit at 98 and 102 (in the
                    // example below), and isSelected switches both walls to the selected line
                    // style.
                    simpleDrawer.DrawLine(new Point(xCoord - manholeWidth, topLevel),
                                          new Point(xCoord - manholeWidth, bottomLevel),
                                          isSelected ? settings.SelectedLine : settings.Line);
                    simpleDrawer.DrawLine(new Point(xCoord + manholeWidth, topLevel),
                                          new Point(xCoord + manholeWidth, bottomLevel),
                                          isSelected ? settings.SelectedLine : settings.Line);
                }
                catch (Exception Ex)
                {
                }
            }

            internal static void FillManhole(
                ISimpleDrawer simpleDrawer,
                int xCoord,
                int topLevel,
                int bottomLevel,
                IFOGAreaSetting fillSetting)
            {
                try
                {
                    var manholeWidth = GetManholeWidth(simpleDrawer);
                    // The fill edges sit one unit inside each wall. With half-width 3 at x = 100
                    // they are at 98 and 102, inside walls at 97 and 103. The left edge runs
                    // bottom to top and the right edge top to bottom, so the four points trace the
                    // rectangle around in one direction.
                    var leftLine =
                        new DrawingLine(new Point(xCoord - manholeWidth + 1, bottomLevel),
                                        new Point(xCoord - manholeWidth + 1, topLevel));
                    // Both edges are vertical, so their inverse slope is zero and ClipByRectangleF
                    // only moves their Y ends into the visible bounds.
                    leftLine.ClipByRectangleF(simpleDrawer.GetVisibleBoundsRectangle());
                    var rightLine =
                        new DrawingLine(new Point(xCoord + manholeWidth - 1, topLevel),
                                        new Point(xCoord + manholeWidth - 1, bottomLevel));
                    rightLine.ClipByRectangleF(simpleDrawer.GetVisibleBoundsRectangle());
                    var polygonPoints = new[]
                                               {
                                                   leftLine.Start,
                                                   leftLine.End,
                                                   rightLine.Start,
                                                   rightLine.End
                                               };
                    // The fill is skipped unless at least one clipped corner lies in the visible
                    // bounds, using RectangleF.Contains, which excludes the right and bottom
                    // edges.
                    bool IsVisible = false;
                    foreach (var item in polygonPoints)
                    {
                        IsVisible |= simpleDrawer.GetVisibleBoundsRectangle().Contains(item.X, item.Y);
                    }
                    if (IsVisible)
                    {
                        simpleDrawer.DrawPolygon(polygonPoints,
                                                 fillSetting);
                    }
                }
                catch (Exception Ex)
                {
                }
            }

            /// <summary>
            /// Draws the change manhole.
            /// </summary>
            /// <param name="simpleDrawer">The simple drawer.</param>
            /// <param name="devicePort">The device port.</param>
            /// <param name="isSelected">if set to <c>true</c> [is selected].</param>
            /// <param name="xCoord">The x coord.</param>
            /// <param name="topLevel">The top level.</param>
            /// <param name="bottomLevel">The bottom level.</param>
            /// <param name="settings">The settings.</param>
            internal static void DrawChangeManhole(
                ISimpleDrawer simpleDrawer,
                Rectangle devicePort,
                bool isSelected,
                int xCoord,
                int topLevel,
                int bottomLevel,
                IFOGManholeSetting settings)
            {
                try
                {
                    // A changed manhole is marked by a single centre line in the ChangedLine style
                    // instead of two walls.
                    simpleDrawer.DrawLine(new Point(xCoord, topLevel), new Point(xCoord, bottomLevel),
                                          settings.ChangedLine);
                }
                catch (Exception Ex)
                {
                }
            }

            /// <summary>
            /// Draws the crossing pipe.
            /// </summary>
            /// <param name="simpleDrawer">The simple drawer.</param>
            /// <param name="devicePort">The device port.</param>
            /// <param name="xCoord">The x coord.</param>
            /// <param name="crossLevel">The cross level.</param>
            /// <param name="crossHight">The cross hight.</param>
            /// <param name="settings">The settings.</param>
            internal static void DrawCrossingPipe(
                ISimpleDrawer simpleDrawer,
                Rectangle devicePort,
                int xCoord,
                int crossLevel,
                int crossHight,
                IFOGAreaSetting settings)
            {
                try
                {
                    var manholeWidth = GetManholeWidth(simpleDrawer);
                    // The crossing hexagon is as wide as the manhole (twice the half-width, 6 when
                    // it is 3) and crossHight tall, centred on xCoord at crossLevel.
                    DrawGp.GraphicsObjects.DrawCrossArea(simpleDrawer, new Point(xCoord, crossLevel), 2*manholeWidth, crossHight, settings);
                }
                catch (Exception Ex)
                {
                }
            }

            #endregion
        }
    }
}
