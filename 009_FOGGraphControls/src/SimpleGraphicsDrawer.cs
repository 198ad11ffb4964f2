using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
    /// <summary>
    /// Owns the Graphics it is given, because Dispose disposes it. Temporary smoothing, text-hint
    /// and transform changes are mostly wrapped in Graphics containers, so the caller's settings
    /// come back afterwards.
    /// </summary>
    public sealed class SimpleGraphicsDrawer : ISimpleDrawer
    {
        public SimpleGraphicsDrawer(Graphics graphics)
        {
            Graphics = graphics;
            // Anti-aliasing is the default for every shape drawn through this drawer.
            // DrawRealCircle sets it again inside its own container.
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            ScaleSymbolsAccordingToUnits = true;
            // A value of 1 means opaque, and at that value DrawFromBufferBitmap skips the colour
            // matrix entirely.
            Transparency = 1;
        }

        /// <summary>
        /// When true, CopyFontRoundingFontSize keeps each font's own unit. When false, fonts are
        /// rebuilt in the Graphics page unit, and the fallback font becomes 10 pixels instead of 10
        /// points.
        /// </summary>
        public bool ScaleSymbolsAccordingToUnits { get; set; }

        public Graphics Graphics { get; set; }

        /// <summary>
        /// Alpha multiplier used only when a buffered bitmap is copied out. ApplyTransparency sets
        /// it, and disposing its token resets it to 1.
        /// </summary>
        private float Transparency { get; set; }

        /// <summary>
        /// Passes the current visible clip bounds along with the setting. Unlike most other shape
        /// methods here, exceptions from this call are not caught.
        /// </summary>
        public void DrawLine(Point start, Point end, IFOGLineSetting setting)
        {
            DrawingLine line = new DrawingLine(start, end);
            line.Draw(Graphics, GetVisibleBoundsRectangle(), setting);
        }

        /// <summary>
        /// Any exception from building or drawing the polygon is swallowed, so a bad point array
        /// draws nothing instead of breaking the whole paint.
        /// </summary>
        public void DrawPolygon(Point[] points, IFOGAreaSetting setting)
        {
            try
            {
                DrawingPolygon polygon = new DrawingPolygon(points);
                polygon.Draw(Graphics, GetVisibleBoundsRectangle(), setting);
            }
            catch (Exception)
            {
                
            }
        }

        public void DrawPolygon(Point[] points, IFOGGradientAreaSetting setting)
        {
            try
            {
                DrawingPolygon polygon = new DrawingPolygon(points);
                polygon.Draw(Graphics, GetVisibleBoundsRectangle(), setting);
            }
            catch (Exception)
            {
                
            }
        }

        public void DrawRectangle(Rectangle rectangle, IFOGColorSetting setting)
        {
            try
            {
                // The fill is skipped when the colour equals Color.Transparent or when the
                // rectangle misses the visible clip bounds entirely. A partly visible rectangle is
                // drawn whole and clipped by GDI+.
                if (setting.Color != Color.Transparent
                    && RectangleFitsGraphics(rectangle))
                {
                    using (SolidBrush brush = new SolidBrush(setting.Color))
                    {
                        Graphics.FillRectangle(brush, rectangle);
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        public void DrawRectangle(Rectangle rectangle, IFOGLineSetting setting)
        {
            try
            {
                // A width of zero or less means no outline is drawn.
                if (setting.Width > 0 && RectangleFitsGraphics(rectangle))
                {
                    using (Pen pen = new Pen(setting.Color, setting.Width))
                    {
                        pen.DashStyle = setting.DashStyle;
                        Graphics.DrawRectangle(pen, rectangle);
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        public void DrawRectangle(Rectangle rectangle, IFOGAreaSetting setting)
        {
            // Fill first and border second, so the outline is painted on top of the fill.
            DrawRectangle(rectangle, setting.BackColor);
            DrawRectangle(rectangle, setting.Border);
        }
        
        public void DrawRectangle(Rectangle rectangle, IFOGGradientAreaSetting setting)
        {
            try
            {
                if (RectangleFitsGraphics(rectangle))
                {
                    // Vertical mode runs the gradient from FromColor at the rectangle's top edge
                    // to ToColor at its bottom edge.
                    using (LinearGradientBrush brush = new LinearGradientBrush(rectangle,
                        setting.FromColor.Color,
                        setting.ToColor.Color,
                        LinearGradientMode.Vertical))
                    {
                        Graphics.FillRectangle(brush, rectangle);
                    }

                    // The border is drawn inside the same visibility check as the fill, so an
                    // off-screen rectangle gets neither.
                    DrawRectangle(rectangle, setting.Border);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// symbolSize is used as a radius, so a size of 4 gives a circle 8 units across, and a size
        /// of 0 gives a single dot.
        /// </summary>
        public void DrawPoint(Point location, int symbolSize, IFOGLineSetting setting)
        {
            DrawCircle(location, symbolSize, setting);
        }

        public void DrawPoint(Point location, int symbolSize, IFOGAreaSetting setting)
        {
            DrawCircle(location, symbolSize, setting);
        }

        /// <summary>
        /// A radius of exactly 0 draws a dot as wide as the pen instead of an ellipse.
        /// </summary>
        public void DrawCircle(Point location, int radius, IFOGLineSetting setting)
        {
            try
            {
                if (radius != 0)
                {
                    DrawRealCircle(radius, location, setting);
                }
                else
                {
                    DrawRealPoint(location, setting);
                }
            }
            catch (Exception)
            {
                
            }
        }

        private void DrawRealCircle(int radius, Point location, IFOGLineSetting setting)
        {
            // The container keeps the smoothing change local. Every exit path, including the early
            // return for an off-screen circle, must call EndContainer to keep the container stack
            // balanced.
            GraphicsContainer container = Graphics.BeginContainer();
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Builds the bounding square centred on location: location (10, 20) with radius 5
            // gives the rectangle (5, 15, 10, 10).
            Rectangle rectangle = new Rectangle(location.X - radius, location.Y - radius, 2 * radius, 2 * radius);
            if (!RectangleFitsGraphics(rectangle))
            {
                Graphics.EndContainer(container);
                return;
            }

            using (Pen pen = new Pen(setting.Color, setting.Width))
            {
                pen.DashStyle = setting.DashStyle;
                Graphics.DrawEllipse(pen, rectangle);
            }

            Graphics.EndContainer(container);
        }

        private void DrawRealPoint(Point location, IFOGLineSetting setting)
        {
            if (!PointFitsGraphics(location.X, location.Y))
            {
                return;
            }

            using (Pen pen = new Pen(setting.Color, setting.Width))
            {
                // The stroke is forced solid because it is only one unit long, so the setting's
                // dash pattern does not apply to the dot.
                pen.DashStyle = DashStyle.Solid;
                // A horizontal segment from x - 0.5 to x + 0.5 leaves a mark about one unit long
                // and as tall as the pen width.
                Graphics.DrawLine(pen, location.X - 0.5f, location.Y, location.X + 0.5f, location.Y);
            }
        }

        public void DrawCircle(Point location, int radius, IFOGColorSetting setting)
        {
            try
            {
                // There is no zero-radius special case here: a radius of 0 hands FillEllipse an
                // empty rectangle.
                Rectangle rectangle = new Rectangle(location.X - radius, location.Y - radius, 2 * radius, 2 * radius);
                if(RectangleFitsGraphics(rectangle))
                {
                    using (SolidBrush brush = new SolidBrush(setting.Color))
                    {
                        Graphics.FillEllipse(brush, rectangle);
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        public void DrawCircle(Point location, int radius, IFOGAreaSetting setting)
        {
            // Fill then border, so the outline stays visible over the fill.
            DrawCircle(location, radius, setting.BackColor);
            DrawCircle(location, radius, setting.Border);
        }

        /// <summary>
        /// Any GDI+ failure while drawing is swallowed, including the ArgumentNullException raised
        /// for a null image.
        /// </summary>
        public void DrawImage(Image image, Point point)
        {
            try
            {
                Graphics.DrawImage(image, point);
            }
            catch
            {
            }
        }

        public void DrawImage(Image image, Rectangle rectangle)
        {
            try
            {
                Graphics.DrawImage(image, rectangle);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The text is centred on the point both horizontally and vertically.
        /// </summary>
        public void DrawString(Point location, string text, IFOGTextSetting setting)
        {
            DrawString(CreateDefaultTextBinding(location), text, setting);
        }

        private ITextBinding CreateDefaultTextBinding(Point location)
        {
            return new TextBinding(location, StringAlignment.Center, StringAlignment.Center);
        }

        public void DrawString(ITextBinding binding, string text, IFOGTextSetting setting)
        {
            // Only an angle of exactly 0 takes the horizontal path. Any other value, however
            // small, goes through the rotated path.
            if (setting.RotateAngle.Value == 0)
            {
                DrawHorizontalString(binding, text, setting);
            }
            else
            {
                DrawStringWithRotation(binding, text, setting);
            }
        }

        private void DrawStringWithRotation(ITextBinding binding, string text, IFOGTextSetting setting)
        {
            if (string.IsNullOrEmpty(text))
                return;

            try
            {
                Font font = setting.Font.Font;
                float degreesAngle = setting.RotateAngle.Value;
                // The page unit is captured before the container is opened.
                GraphicsUnit graphicsUnit = Graphics.PageUnit;

                GraphicsContainer graphicsContainer = Graphics.BeginContainer();
                // The captured unit is set again inside the container, so the translation below is
                // measured in the caller's page unit.
                Graphics.PageUnit = graphicsUnit;

                Point point;
                using (Font newFont = CopyFontRoundingFontSize(font))
                {
                    GetStringSize(text, newFont, degreesAngle);
                    point = binding.Location;
                }

                // libgdiplus (Mono) spoils the clip at EndContainer when the transform is still
                // rotated, so the transform is put back first.
                Matrix transform = Graphics.Transform;
                // Translating to the anchor first and then rotating turns the text about the
                // anchor point. In the reverse order the anchor itself would swing around the page
                // origin.
                Graphics.TranslateTransform(point.X, point.Y);
                // The angle is negated because the y axis points down, so a positive RotateAngle
                // turns the text counter-clockwise on screen.
                Graphics.RotateTransform(-degreesAngle);
                Point newLocation = new Point(0, 0);
                Graphics.SmoothingMode = SmoothingMode.None;
                Graphics.CompositingQuality = CompositingQuality.AssumeLinear;
                Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // The text is drawn at (0, 0), which the transform maps back onto the anchor, and
                // the binding's alignments are passed on so the text keeps its placement relative
                // to that point.
                var newBinding = new TextBinding(newLocation, binding.VerticalAlignment, binding.HorizontalAlignment);
                DrawHorizontalString(newBinding, text, setting);

                Graphics.Transform = transform;
                Graphics.EndContainer(graphicsContainer);
            }
            catch (Exception)
            {
            }
        }

        public void DrawVerticalString(Point location, string text, IFOGTextSetting setting)
        {
            DrawVerticalString(CreateDefaultTextBinding(location), text, setting);
        }

        private void DrawVerticalString(ITextBinding binding, string text, IFOGTextSetting setting)
        {
            if (String.IsNullOrEmpty(text))
                return;

            try
            {
                Point location = binding.Location;
                // The visibility test below is given this same vertical format, so the extent
                // swaps width and height the way the drawing does.
                StringFormat stringFormat = GetVerticalStringFormat(binding);

                if (IsStringInvisible(text, location, setting, stringFormat))
                    return;

                IFOGFontSetting fontSetting = setting.Font;
                IFOGColorSetting colorSetting = setting.Color;
                // The rounded font copy and the brush are disposed after drawing. The setting's
                // own Font is left alone.
                using (Font newFont = CopyFontRoundingFontSize(fontSetting.Font))
                using (SolidBrush brush = new SolidBrush(colorSetting.Color))
                {
                    DrawStringInternal(text, newFont, brush, location, stringFormat);
                }
            }
            catch (Exception)
            {
            }
        }

        public void DrawHorizontalString(Point location, string text, IFOGTextSetting setting)
        {
            DrawHorizontalString(CreateDefaultTextBinding(location), text, setting);
        }

        public void DrawHorizontalString(ITextBinding binding, string text, IFOGTextSetting setting)
        {
            DrawHorizontalString(binding, text, setting, null);
        }

        /// <summary>
        /// When backgroundColorSetting is not null, a filled rectangle covering the text extent is
        /// painted first and the text is drawn over it. When it is null, only the text is drawn.
        /// </summary>
        public void DrawHorizontalString(ITextBinding binding, string text, IFOGTextSetting setting, IFOGColorSetting backgroundColorSetting)
        {
            if (String.IsNullOrEmpty(text))
                return;

            try
            {
                StringFormat stringFormat = GetHorizontalStringFormat(binding);

                if (IsStringInvisible(text, binding.Location, setting, stringFormat))
                    return;

                IFOGFontSetting fontSetting = setting.Font;
                IFOGColorSetting colorSetting = setting.Color;
                using (Font newFont = CopyFontRoundingFontSize(fontSetting.Font))
                {
                    if (backgroundColorSetting != null)
                    {
                        // Passing true means GetStringExtent skips its own extra GetRotatedSize
                        // step when it builds the background box.
                        Rectangle rectangle = GetStringExtent(text, binding.Location, setting, stringFormat, true);
                        DrawRectangle(rectangle, backgroundColorSetting);
                    }

                    using (SolidBrush brush = new SolidBrush(colorSetting.Color))
                    {
                        DrawStringInternal(text, newFont, brush, binding.Location, stringFormat);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void DrawStringInternal(string text, Font font, Brush brush, Point location, StringFormat stringFormat)
        {
            // The single-bit grid-fit hint applies only to this DrawString call, because
            // EndContainer restores the previous hint.
            GraphicsContainer graphicsContainer = Graphics.BeginContainer();
            Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            Graphics.DrawString(text, font, brush, location.X, location.Y, stringFormat);
            Graphics.EndContainer(graphicsContainer);
        }

        /// <summary>
        /// NoClip lets glyphs run past the layout point without being cut. The binding's vertical
        /// alignment becomes LineAlignment and its horizontal alignment becomes Alignment, both
        /// relative to the single point passed to DrawString.
        /// </summary>
        private static StringFormat GetHorizontalStringFormat(ITextBinding binding)
        {
            return new StringFormat
            {
                FormatFlags = StringFormatFlags.NoClip,
                LineAlignment = binding.VerticalAlignment,
                Alignment = binding.HorizontalAlignment,
            };
        }

        /// <summary>
        /// The flags are set to DirectionVertical alone, which is what lets GetStringExtent
        /// recognise this format by exact comparison.
        /// </summary>
        private static StringFormat GetVerticalStringFormat(ITextBinding binding)
        {
            return new StringFormat
            {
                FormatFlags = StringFormatFlags.DirectionVertical,
                LineAlignment = binding.VerticalAlignment,
                Alignment = binding.HorizontalAlignment,
            };
        }

        /// <summary>
        /// Measures with the setting's font, and when RotateAngle is nonzero returns the bounding
        /// box of the rotated text.
        /// </summary>
        public Size GetStringSize(string text, IFOGTextSetting setting)
        {
            return GetStringSize(text, setting.Font.Font, setting.RotateAngle.Value);
        }

        /// <summary>
        /// The text counts as invisible only when its centre, its top-left corner and its
        /// bottom-right corner all lie outside the visible clip bounds. If any one of those points
        /// is inside, the text is drawn.
        /// </summary>
        private bool IsStringInvisible(string text, Point location, IFOGTextSetting setting, StringFormat stringFormat)
        {
            Rectangle extent = GetStringExtent(text, location, setting, stringFormat, false);
            // The centre uses integer division, so it is truncated toward zero.
            var centerInside = PointFitsGraphics((extent.Right + extent.Left) / 2, (extent.Bottom + extent.Top) / 2);
            var rightInside = PointFitsGraphics(extent.Right, extent.Bottom);
            var leftInside = PointFitsGraphics(extent.Left, extent.Top);
            return !centerInside && !rightInside && !leftInside;
        }

        private Rectangle GetStringExtent(string text, Point location, IFOGTextSetting setting, StringFormat stringFormat, bool ignoreRotation)
        {
            // For a nonzero angle, GetStringSize(text, setting) already returns the rotated
            // bounding size. When ignoreRotation is false, GetRotatedSize is then applied to that
            // result as well.
            Size textSize = GetStringSize(text, setting);

            if (!ignoreRotation && setting.RotateAngle.Value != 0)
            {
                textSize = GetRotatedSize(textSize, setting.RotateAngle.Value);
            }

            // Vertical text runs down the page, so width and height swap places for the alignment
            // offsets. The returned rectangle still uses the unswapped size.
            int width = stringFormat.FormatFlags != StringFormatFlags.DirectionVertical ? textSize.Width : textSize.Height;
            int height = stringFormat.FormatFlags != StringFormatFlags.DirectionVertical ? textSize.Height : textSize.Width;
            
            int x = GetTextNearCoordinate(location.X, width, stringFormat.Alignment);
            int y = GetTextNearCoordinate(location.Y, height, stringFormat.LineAlignment);

            return new Rectangle(x, y, textSize.Width, textSize.Height);
        }

        /// <summary>
        /// Turns an anchor coordinate into the text's near edge: Near keeps it, Center subtracts
        /// half the dimension and Far subtracts all of it. For an anchor at 100 and text 41 wide,
        /// Center gives 80 (integer halving) and Far gives 59.
        /// </summary>
        private int GetTextNearCoordinate(int originalCoordinate, int textDimention, StringAlignment stringAlignment)
        {
            if (stringAlignment == StringAlignment.Center)
            {
                originalCoordinate -= textDimention / 2;
            }
            else if (stringAlignment == StringAlignment.Far)
            {
                originalCoordinate -= textDimention;
            }
            return originalCoordinate;
        }

        private Size GetStringSize(string text, Font font, double angle)
        {
            Size size = GetStringSize(text, font);

            if (angle != 0)
            {
                size = GetRotatedSize(size, angle);
            }
            return size;
        }
        //returns a Size that determines the width 
        //of the given string and font, measured with 
        //the current Graphics
        public Size GetStringSize(string text, Font font)
        {
            // A failed or skipped measurement leaves this 1×1 default in place.
            Size newSize = new Size(1, 1);
            try
            {
                if (Graphics != null)
                {
                    using (Font newFont = CopyFontRoundingFontSize(font))
                    {
                        // Measures with the same rounded font the drawing uses, with an
                        // anti-aliased hint and GenericTypographic format. The container keeps the
                        // hint change from leaking, and ToSize truncates, so a width of 40.8
                        // becomes 40.
                        GraphicsContainer graphicsContainer = Graphics.BeginContainer();
                        Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                        SizeF sizeF = Graphics.MeasureString(text, newFont, Graphics.RenderingOrigin, StringFormat.GenericTypographic);
                        newSize = sizeF.ToSize();
                        Graphics.EndContainer(graphicsContainer);
                    }
                }
                else
                {
                    try
                    {
                        // Without a Graphics, a temporary bitmap from DrawGp.Bitmaps is used
                        // instead. It measures the unrounded font in its own unit with the default
                        // string format.
                        using (Bitmap image = DrawGp.Bitmaps.GetTransparentBitmap(null))
                        {
                            using (Graphics gr = Graphics.FromImage(image))
                            {
                                gr.PageUnit = font.Unit;
                                newSize = gr.MeasureString(text, font).ToSize();
                            }
                        }
                    }
                    catch { }
                }
            }
            catch (Exception)
            {
            }
            return newSize;
        }

        /// <summary>
        /// Computes the bounding box of a w×h rectangle rotated by angle a: width is |w·cos a| +
        /// |h·sin a| and height is |w·sin a| + |h·cos a|, since cos(a−90) = sin a and sin(a−90) =
        /// −cos a. A 100×20 text at 90° gives 20×100, and at 45° both sides come out as 84 after
        /// truncation.
        /// </summary>
        private static Size GetRotatedSize(Size sourceSize, double angleInDegrees)
        {
            double width = sourceSize.Width;
            double height = sourceSize.Height;
            double rotatedWidth = Math.Abs(width * Math.Cos(angleInDegrees * Math.PI / 180)) + Math.Abs(height * Math.Cos((angleInDegrees - 90) * Math.PI / 180));
            double rotatedHeight = Math.Abs(width * Math.Sin(angleInDegrees * Math.PI / 180)) + Math.Abs(height * Math.Sin((angleInDegrees - 90) * Math.PI / 180));

            return new Size((int)rotatedWidth, (int)rotatedHeight);
        }

        /// <summary>
        /// To prevent bad GDI system behaviour!
        /// </summary>
        private Font CopyFontRoundingFontSize(Font font)
        {
            // Returns a new Font that the caller must dispose. Math.Round rounds halves to even,
            // so a size of 10.5 becomes 10 and 11.5 becomes 12.
            Font roundedFont;
            try
            {
                FontStyle fontStyle = font.Style;
                string fontName = font.Name;
                float roundedSize = ((float)Math.Round(font.Size));
                // The unit comes from the font itself when ScaleSymbolsAccordingToUnits is set,
                // and otherwise from the Graphics page unit.
                GraphicsUnit graphicsUnit = ScaleSymbolsAccordingToUnits ? font.Unit : Graphics.PageUnit;
                // Display is mapped to Pixel because the Font constructor rejects
                // GraphicsUnit.Display.
                graphicsUnit = graphicsUnit == GraphicsUnit.Display ? GraphicsUnit.Pixel : graphicsUnit;
                try
                {
                    roundedFont = new Font(fontName, roundedSize, fontStyle, graphicsUnit);
                }
                catch (Exception)
                {
                    roundedFont = new Font(fontName, roundedSize, fontStyle, graphicsUnit);
                }
            }
            catch (Exception)
            {
                // If reading the font or constructing the copy throws, a 10-unit regular Tahoma is
                // returned instead, in points or pixels to match ScaleSymbolsAccordingToUnits.
                roundedFont = ScaleSymbolsAccordingToUnits ? new Font("Tahoma", 10, FontStyle.Regular, GraphicsUnit.Point) : new Font("Tahoma", 10, FontStyle.Regular, GraphicsUnit.Pixel);
            }
            return roundedFont;
        }
        
        public bool PointFitsGraphics(float x, float y)
        {
            RectangleF clipRect = GetVisibleBoundsRectangle();
            // The test runs in current page coordinates. RectangleF.Contains excludes the right
            // and bottom edges, so a point lying exactly on them counts as outside.
            return clipRect.Contains(x, y);
        }

        public bool RectangleFitsGraphics(Rectangle rect)
        {
            RectangleF clipRect = GetVisibleBoundsRectangle();
            // The clip is rounded to whole units before the overlap test, and rectangles that
            // merely touch at an edge do not count as overlapping.
            return rect.IntersectsWith(Rectangle.Round(clipRect));
        }

        public RectangleF GetVisibleBoundsRectangle()
        {
            const float xScale = 1;
            const float yScale = 1;
            // Works on a copy of VisibleClipBounds, which is the clip intersected with the visible
            // device area in current page coordinates.
            RectangleF baseRectangle = SubAreaUtils.CloneRectangle(Graphics.VisibleClipBounds);
            if (xScale == 1 && yScale == 1)
                return baseRectangle;

            return RectangleF.FromLTRB(baseRectangle.Left / xScale, baseRectangle.Top / yScale, baseRectangle.Right / xScale, baseRectangle.Bottom / yScale);
        }

        public float CalculatePixelsInUnit(bool byX)
        {
            return CalculatePixelsInUnit(Graphics.PageUnit, Graphics.DpiX, Graphics.DpiY, byX);
        }

        /// <summary>
        /// Returns the number of pixels in one page unit. Pixel, Display and World count as 1, Inch
        /// gives the dpi, Point gives dpi/72 (1.333 at 96 dpi) and Millimeter divides by 25 (3.84
        /// at 96 dpi). Any other unit, such as Document, falls back to 1.
        /// </summary>
        public float CalculatePixelsInUnit(GraphicsUnit unit, float dpiX, float dpiY, bool byX)
        {
            float result = 1;
            if(unit == GraphicsUnit.Display || unit == GraphicsUnit.Pixel || unit == GraphicsUnit.World)
            {
                result = 1;
            }
            else if(unit == GraphicsUnit.Inch)
            {
                result = byX ? dpiX : dpiY;
            }
            else if(unit == GraphicsUnit.Point)
            {
                result = byX ? dpiX / 72f : dpiY / 72f;
            }
            else if(unit == GraphicsUnit.Millimeter)
            {
                result = byX ? dpiX / 25f : dpiY / 25f;
            }

            return result;
        }

        public float DpiX
        {
            get { return Graphics.DpiX; }
        }

        public float DpiY
        {
            get { return Graphics.DpiY; }
        }

        public float AverageDpi
        {
            get { return (DpiX + DpiY) / 2; }
        }

        /// <summary>
        /// This drawer always returns 0.
        /// </summary>
        public int TerrainLevelEpsolon
        {
            get { return 0; }
        }

        public float GetDotsPerCurrentUnitX()
        {
            // Uses the same unit table as the public CalculatePixelsInUnit, but driven by a single
            // dpi axis.
            return CalculatePixelsInUnit(Graphics.PageUnit, Graphics.DpiX);
        }

        public float GetDotsPerCurrentUnitY()
        {
            return CalculatePixelsInUnit(Graphics.PageUnit, Graphics.DpiY);
        }

        public float PointsPerUnit
        {
            get
            {
                // Averages both dpi axes, so the result is a single figure even when horizontal
                // and vertical resolution differ.
                float meanDpi = (Graphics.DpiX + Graphics.DpiY) / 2;
                return CalculatePointsInUnit(Graphics.PageUnit, meanDpi);
            }
        }

        public int ConvertFromPointsToUnits(float valueInPoints)
        {
            // Divides by PointsPerUnit and truncates. In Pixel units at 96 dpi (0.75 points per
            // pixel) 12 points become 16, and in Millimeter units (2.88 points per unit) 12 points
            // become 4.
            return (int)(valueInPoints / PointsPerUnit);
        }

        /// <summary>
        /// Points per page unit. In pixel-like units this is 72/dpi, for example 96 dpi gives
        /// 0.75.
        /// </summary>
        private static float CalculatePointsInUnit(GraphicsUnit unit, float dpi)
        {
            // Inch maps to 72 points, Point to 1 and Millimeter to 72/25. Any unit not listed
            // keeps the default of 1.
            float result = 1;
            if (unit == GraphicsUnit.Display || unit == GraphicsUnit.Pixel || unit == GraphicsUnit.World)
            {
                result = 72f / dpi;
            }
            else if (unit == GraphicsUnit.Inch)
            {
                result = (float)72.0;
            }
            else if (unit == GraphicsUnit.Point)
            {
                result = (float)1.0;
            }
            else if (unit == GraphicsUnit.Millimeter)
            {
                result = (float)(72.0 / 25.0);
            }
            return result;
        }

        private static float CalculatePixelsInUnit(GraphicsUnit unit, float dpi)
        {
            float result = 1;
            if (unit == GraphicsUnit.Display || unit == GraphicsUnit.Pixel || unit == GraphicsUnit.World)
            {
                result = 1;
            }
            else if (unit == GraphicsUnit.Inch)
            {
                result = dpi;
            }
            else if (unit == GraphicsUnit.Point)
            {
                result = dpi / 72;
            }
            else if (unit == GraphicsUnit.Millimeter)
            {
                result = dpi / 25F;
            }

            return result;
        }

        /// <summary>
        /// Shifts the point by half the text width projected on angle alpha. Left and Right move x
        /// by −(w/2)·cos α and +(w/2)·cos α, Bottom and Top move y by −(w/2)·sin α and +(w/2)·sin
        /// α, and Center leaves the point where it is. A 40-wide text at 0° aligned Left moves 20
        /// units to the left.
        /// </summary>
        private static Point CorrectPosition(Point point, Size size, double alpha, StringToPointAlignment align)
        {
            int x = point.X;
            int y = point.Y;

            double alterX = 0;
            double alterY = 0;
            try
            {
                switch (align)
                {
                    case StringToPointAlignment.Left:
                        alterX = -(size.Width / 2f) * Math.Cos(alpha * Math.PI / 180);
                        alterY = 0;
                        break;
                    case StringToPointAlignment.Right:
                        alterX = size.Width / 2f * Math.Cos(alpha * Math.PI / 180);
                        alterY = 0;
                        break;
                    case StringToPointAlignment.Bottom:
                        alterX = 0;
                        alterY = -(size.Width / 2f) * Math.Sin(alpha * Math.PI / 180);
                        break;
                    case StringToPointAlignment.Top:
                        alterX = 0;
                        alterY = size.Width / 2f * Math.Sin(alpha * Math.PI / 180);
                        break;
                    case StringToPointAlignment.Center:
                        break;
                }
                // The offsets are truncated toward zero when they are added.
                x += (int)alterX;
                y += (int)alterY;
            }
            catch (Exception)
            {
                x = point.X;
                y = point.Y;
            }

            return new Point(x, y);
        }        

        /// <summary>
        /// Copies only rendering-quality and page settings from another SimpleGraphicsDrawer.
        /// Transform and clip are not copied, and a drawer of any other type is ignored.
        /// </summary>
        public void CopyAttributesFrom(ISimpleDrawer drawer)
        {
            if (drawer is SimpleGraphicsDrawer)
            {
                SimpleGraphicsDrawer graphicsDrawer = (SimpleGraphicsDrawer)drawer;
                Graphics.CompositingQuality = graphicsDrawer.Graphics.CompositingQuality;
                Graphics.InterpolationMode = graphicsDrawer.Graphics.InterpolationMode;
                Graphics.PageScale = graphicsDrawer.Graphics.PageScale;
                Graphics.PageUnit = graphicsDrawer.Graphics.PageUnit;
                Graphics.PixelOffsetMode = graphicsDrawer.Graphics.PixelOffsetMode;
                Graphics.RenderingOrigin = graphicsDrawer.Graphics.RenderingOrigin;
                Graphics.SmoothingMode = graphicsDrawer.Graphics.SmoothingMode;
                Graphics.TextContrast = graphicsDrawer.Graphics.TextContrast;
                Graphics.TextRenderingHint = graphicsDrawer.Graphics.TextRenderingHint;
            }
        }
        
        #region Helper Classes For Buffering
        
        public IOperationToken RequestOutputClipingWithIntersection(RectangleF clipRectangle)
        {
            // The token opens its container before SetClip runs, so disposing the token ends the
            // container and brings back the clip that was in effect before this call.
            IOperationToken result = new GraphicsContainerToken(Graphics);
            SetGraphicsClipWithIntersection(clipRectangle);
            return result;
        }

        public IOperationToken ApplyTransparency(float transparencyCoefficient)
        {
            // Disposing the returned token resets Transparency to 1, not to the earlier value.
            // With nested calls, the drawer becomes opaque as soon as the inner token is disposed.
            Transparency = transparencyCoefficient;
            return new TransparencyToken(this);
        }
        
        /// <summary>
        /// A Transparency other than 1 routes the bitmap through a colour matrix that keeps the
        /// source colours and scales alpha by the coefficient (1 opaque, 0 fully transparent).
        /// </summary>
        private void DrawFromBufferBitmap(Rectangle rectangle, IFogBitmap bufferBitmap)
        {
            try
            {
                if (Transparency != 1.0)
                {
                    ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
                    float T = Transparency;
                    // This is the identity matrix except for the fourth diagonal entry, which
                    // scales alpha by T. With T at 0.5, a source alpha of 200 becomes 100.
                    float[][] matrixItems = {new float[] {1, 0, 0, 0, 0},
                                             new float[] {0, 1, 0, 0, 0},
                                             new float[] {0, 0, 1, 0, 0},
                                             new float[] {0, 0, 0, T, 0},
                                             new float[] {0, 0, 0, 0, 1}};
                    
                    var colorMatrix = new System.Drawing.Imaging.ColorMatrix(matrixItems);
                    
                    // ColorAdjustType.Bitmap limits the matrix to bitmap drawing through these
                    // attributes.
                    attributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default,
                        System.Drawing.Imaging.ColorAdjustType.Bitmap);

                    DrawGp.Bitmaps.DrawBitmap(Graphics, rectangle, bufferBitmap.Bitmap, attributes);
                }
                else
                {
                    DrawGp.Bitmaps.DrawBitmap(Graphics, rectangle, bufferBitmap.Bitmap);
                }
            }
            catch (Exception)
            {

            }
        }

        private RectangleF SetGraphicsClipWithIntersection(RectangleF newClip)
        {
            var oldClip = GetVisibleBoundsRectangle();
            // If the two rectangles do not overlap, Intersect returns an empty rectangle and
            // nothing drawn afterwards shows until the token is disposed.
            var finalClip = RectangleF.Intersect(oldClip, newClip);
            Graphics.SetClip(finalClip, CombineMode.Replace);
            return oldClip;
        }

        /// <summary>
        /// Returns null when the bitmap is still missing after initialisation, for example when no
        /// part of the rectangle is visible, and DrawViaBuffer then returns without drawing.
        /// </summary>
        private ISimpleDrawingBuffer CreateDrawingBuffer(Rectangle rectangle, IFogBitmap bufferBitmap)
        {
            SimpleDrawingBuffer drawingBuffer = new SimpleDrawingBuffer(this, rectangle);
            drawingBuffer.InitializeBuffer(bufferBitmap);
            if (bufferBitmap.Bitmap == null)
            {
                return null;
            }
            return drawingBuffer;
        }

        /// <summary>
        /// Used when there is no drawing method. The bitmap is recreated through
        /// CreateTransparentBitmap at the new size, and this buffer has no Drawer.
        /// </summary>
        private ISimpleDrawingBuffer CreateEmptyBuffer(Rectangle rectangle, IFogBitmap bufferBitmap)
        {
            BackgroundDrawingBuffer drawingBuffer = new BackgroundDrawingBuffer(this, rectangle);
            drawingBuffer.InitializeBuffer(bufferBitmap);
            return drawingBuffer;
        }

        /// <summary>
        /// Begins a container on construction and ends it on the first Dispose. Clearing the fields
        /// makes any later Dispose do nothing.
        /// </summary>
        private class GraphicsContainerToken : IOperationToken
        {
            private GraphicsContainer m_container;
            private Graphics m_graphics;
            public GraphicsContainerToken(Graphics graphics)
            {
                m_graphics = graphics;
                m_container = m_graphics.BeginContainer();
            }

            public void Dispose()
            {
                if (m_container != null && m_graphics != null)
                {
                    m_graphics.EndContainer(m_container);
                }
                m_graphics = null;
                m_container = null;
            }
        }

        /// <summary>
        /// Dispose restores full opacity on the owning drawer. Later calls find a null drawer and
        /// do nothing.
        /// </summary>
        private class TransparencyToken : IOperationToken
        {
            private SimpleGraphicsDrawer m_graphicsDrawer;

            public TransparencyToken(SimpleGraphicsDrawer graphicsDrawer)
            {
                m_graphicsDrawer = graphicsDrawer;
            }
            
            public void Dispose()
            {
                if(m_graphicsDrawer != null)
                {
                    m_graphicsDrawer.Transparency = 1;
                }
                m_graphicsDrawer = null;
            }
        }

        /// <summary>
        /// The base buffer works out the visible part of the output rectangle and sizes the bitmap
        /// to it. Drawer stays null in this class.
        /// </summary>
        private class BackgroundDrawingBuffer : ISimpleDrawingBuffer
        {
            protected SimpleGraphicsDrawer m_parentDrawer;
            protected Rectangle m_outputRectangle;
            public BackgroundDrawingBuffer(SimpleGraphicsDrawer parentDrawer, Rectangle rectangle)
            {
                m_parentDrawer = parentDrawer;
                m_outputRectangle = rectangle;
                // The visible part is fixed here from the parent's clip as it stands at
                // construction. Later clip changes do not update it.
                VisibleRectanglePart = FindVisibleAreaBoundary();
            }

            public virtual void InitializeBuffer(IFogBitmap bufferBitmap)
            {
                InitializeBufferBitmap(bufferBitmap);
            }

            public Rectangle VisibleRectanglePart { get; private set; }

            public ISimpleDrawer Drawer { get; protected set; }

            /// <summary>
            /// Returns the overlap of the output rectangle with the rounded visible bounds, or an
            /// empty rectangle when the two do not meet.
            /// </summary>
            private Rectangle FindVisibleAreaBoundary()
            {
                var visibleBoundsRectangle = Rectangle.Round(m_parentDrawer.GetVisibleBoundsRectangle()); 
                Rectangle result = new Rectangle();
                if (m_outputRectangle.IntersectsWith(visibleBoundsRectangle))
                {
                    result = Rectangle.Intersect(m_outputRectangle, visibleBoundsRectangle);
                }
                return result;
            }

            private void InitializeBufferBitmap(IFogBitmap bufferBitmap)
            {
                Rectangle rectangle = VisibleRectanglePart;
                if (rectangle.IsEmpty)
                {
                    bufferBitmap.Dispose();
                    return;
                }

                // The visible part is measured in page units, so AdjustBitmapSizeForGraphics
                // converts it into a size in device pixels.
                Size correctedSize = m_parentDrawer.AdjustBitmapSizeForGraphics(rectangle.Size);
                bufferBitmap.CreateTransparentBitmap(correctedSize, m_parentDrawer.Graphics);
            }

            /// <summary>
            /// Clears references only. The bitmap stays with the caller's IFogBitmap.
            /// </summary>
            public virtual void Dispose()
            {
                VisibleRectanglePart = Rectangle.Empty;
                m_outputRectangle = Rectangle.Empty;
                m_parentDrawer = null;
            }
        }

        private class SimpleDrawingBuffer : BackgroundDrawingBuffer
        {
            public SimpleDrawingBuffer(SimpleGraphicsDrawer parentDrawer, Rectangle rectangle)
                : base(parentDrawer, rectangle)
            {
            }

            public override void InitializeBuffer(IFogBitmap bufferBitmap)
            {
                base.InitializeBuffer(bufferBitmap);

                if(bufferBitmap.Bitmap != null)
                {
                    // The new drawer's origin is shifted by the visible part's position, so
                    // coordinates in the parent's space land in the bitmap: with a visible part at
                    // (50, 30), a point drawn at (60, 40) ends up at (10, 10).
                    Drawer = new SimpleGraphicsDrawer(Graphics.FromImage(bufferBitmap.Bitmap));
                    ((SimpleGraphicsDrawer) Drawer).Graphics.TranslateTransform(-VisibleRectanglePart.X, -VisibleRectanglePart.Y);
                }
            }

            public override void Dispose()
            {
                // The transform is reset here, but the bitmap drawer's Graphics is not disposed.
                if (Drawer != null)
                {
                    ((SimpleGraphicsDrawer)Drawer).Graphics.ResetTransform();
                }
                Drawer = null;
                base.Dispose();
            }
        }

        /// <summary>
        /// Converts a page-unit size to whole device pixels by multiplying by PageScale and by
        /// pixels per unit, then rounding up. At 96 dpi in Point units with PageScale 1, a 100×50
        /// size becomes 134×67. A failure leaves 1×1.
        /// </summary>
        private Size AdjustBitmapSizeForGraphics(Size suggestedBitmapSize)
        {
            int bufferWidth = 1;
            int bufferHeight = 1;
            try
            {
                var multiplier = Graphics.PageScale * CalculatePixelsInUnit(true);
                var heightMultiplier = Graphics.PageScale * CalculatePixelsInUnit(false);
                bufferWidth = ((int)Math.Ceiling(suggestedBitmapSize.Width * multiplier));
                bufferHeight = ((int)Math.Ceiling(suggestedBitmapSize.Height * heightMultiplier));
            }
            catch (Exception)
            {
            }

            return new Size(bufferWidth, bufferHeight);
        }

        /// <summary>
        /// The bitmap is re-rendered only when the caller marks it obsolete or when its pixel size
        /// no longer matches. Otherwise the existing bitmap is reused as it is.
        /// </summary>
        public void DrawViaBuffer(DrawMethod doDrawing, IFogBitmap bufferBitmap, bool bufferBitmapIsObsolete, Rectangle rectangle)
        {
            Size bufferSize = AdjustBitmapSizeForGraphics(rectangle.Size);
            Rectangle visible;

            if (bufferBitmapIsObsolete || !bufferBitmap.IsSameSize(bufferSize.Width, bufferSize.Height))
            {
                if (doDrawing == null)
                {
                    // Without a drawing method, the bitmap is replaced by an empty one at the new
                    // size and nothing is painted into it.
                    ISimpleDrawingBuffer emptyBuffer = CreateEmptyBuffer(rectangle, bufferBitmap);
                    visible = emptyBuffer.VisibleRectanglePart;
                }
                else
                {
                    using (ISimpleDrawingBuffer drawingBuffer = CreateDrawingBuffer(rectangle, bufferBitmap))
                    {
                        if (drawingBuffer == null)
                        {
                            return;
                        }
                        visible = drawingBuffer.VisibleRectanglePart;
                        // doDrawing receives the bitmap's drawer, not this one. The using block
                        // disposes the buffer and resets its transform before the bitmap is copied
                        // out.
                        doDrawing(drawingBuffer.Drawer);
                    }
                }
            }
            else
            {
                // A reused bitmap is placed over the full requested rectangle, while a freshly
                // drawn one goes only into its visible part.
                visible = rectangle;
            }

            if (bufferBitmap.Bitmap != null)
            {
                // The Transparency set by ApplyTransparency takes effect at this point, when the
                // bitmap is copied onto this Graphics.
                DrawFromBufferBitmap(visible, bufferBitmap);
            }
        }
        #endregion
        public void Dispose()
        {
            // Disposes the Graphics given to the constructor, so the drawer cannot draw
            // afterwards.
            Graphics.Dispose();
        }
    }
}
