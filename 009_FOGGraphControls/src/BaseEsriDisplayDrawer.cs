/*
 * Adapts a pixel-style drawing interface to an ESRI display: each public call converts drawer
 * coordinates (layout units multiplied by the display resolution, with Y growing downward) into
 * layout points, turns the FOG setting into an ESRI symbol, and draws it through Display.SetSymbol
 * followed by a Display.Draw call. Clipping state is kept twice, as ClipRectangle in drawer pixels
 * and ClipEnvelope in layout units, and is narrowed and restored through operation tokens.
 * Transparency is shared state that every color conversion reads, so it affects all symbols built
 * while it is set. Subclasses can override the protected virtual Draw methods to change how
 * geometry reaches the display.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
	/// <summary>
	/// Base for drawers that render onto an ESRI IDisplay within a given layout extent; all public
	/// drawing methods share the protected conversion and clipping helpers below.
	/// </summary>
	public abstract class BaseEsriDisplayDrawer : ISimpleDrawer, IDisposable
	{
		protected BaseEsriDisplayDrawer(IDisplay display, IEnvelope extent)
		{
			// Default transparency
			Transparency = 1;
			
			// Work with the display and extent
			Display = display;
			this.ExtentInLayout = extent;
			// The resolution scales every coordinate and size conversion in both directions, so it
			// is read once here and never refreshed.
			this.Resolution = (float)this.Display.DisplayTransformation.Resolution;
			// Extent in drawer pixels. For example, with XMin 1.5 and a resolution of 96, X
			// becomes Math.Round(144.0) = 144; Width and Height are rounded the same way and
			// independently of X and Y.
			this.ExtentForDrawers = new Rectangle(
				(int)Math.Round(this.ExtentInLayout.XMin * this.Resolution),
				(int)Math.Round(this.ExtentInLayout.YMin * this.Resolution),
				(int)Math.Round(this.ExtentInLayout.Width * this.Resolution),
				(int)Math.Round(this.ExtentInLayout.Height * this.Resolution));
			// Clipping starts as the whole extent, so until a token narrows it nothing inside the
			// extent is cut away.
			this.ClipEnvelope = this.ExtentInLayout;
			this.ClipRectangle = new RectangleF(
				this.ExtentForDrawers.X,
				this.ExtentForDrawers.Y,
				this.ExtentForDrawers.Width,
				this.ExtentForDrawers.Height);
		}
		
		/// <summary>
		/// Target display; set to null by Dispose, after which drawing methods that reach it cannot
		/// be used.
		/// </summary>
		protected IDisplay Display { get; set; }
		protected IEnvelope ExtentInLayout { get; set; }
		protected float Resolution { get; set; }
		public Rectangle ExtentForDrawers { get; private set; }
		/// <summary>
		/// Clip area in layout units, applied to geometry by ClipIfRequired and to anchor points by
		/// FitsClippingExtent; a null value turns clipping off in both.
		/// </summary>
		protected IEnvelope ClipEnvelope { get; set; }
		/// <summary>
		/// The same clip area in drawer pixels, used to clip lines before conversion and as the
		/// base that new clip requests are intersected with.
		/// </summary>
		protected RectangleF ClipRectangle { get; set; }
		/// <summary>
		/// Coefficient where 1 is opaque and 0 is fully transparent; CreateColor reads it for every
		/// color it builds.
		/// </summary>
		protected float Transparency { get; set; }

		#region ISimpleDrawer implementation

		public void DrawLine(Point start, Point end, IFOGLineSetting setting)
		{
			// The segment is clipped in drawer pixels before it is converted, and DrawPolyline
			// clips it again in layout units against ClipEnvelope.
			var lineToDrawClipped = new DrawingLine(start, end);
			// Clip the line
			lineToDrawClipped.ClipByRectangleF(this.ClipRectangle);
			var polyline = ConvertToPolyline(new[] { lineToDrawClipped.Start,  lineToDrawClipped.End });
			var myLineSymbol = ConvertToLineSymbol(setting);
			DrawPolyline(polyline, myLineSymbol);
		}

		public void DrawPolygon(Point[] points, IFOGAreaSetting setting)
		{
			var polygon = ConvertToPolygon(points);
			var fillSymbol = ConvertToFillSymbol(setting);
			DrawPolygon(polygon, fillSymbol);
		}

		public void DrawPolygon(Point[] points, IFOGGradientAreaSetting setting)
		{
			var polygon = ConvertToPolygon(points);
			var fillSymbol = ConvertToFillSymbol(setting);
			DrawPolygon(polygon, fillSymbol);
		}

		public void DrawRectangle(Rectangle rectangle, IFOGColorSetting setting)
		{
			var polygon = ConvertToPolygon(rectangle);
			var fillSymbol = ConvertToFillSymbol(setting);
			DrawPolygon(polygon, fillSymbol);
		}

		public void DrawRectangle(Rectangle rectangle, IFOGAreaSetting setting)
		{
			var polygon = ConvertToPolygon(rectangle);
			var fillSymbol = ConvertToFillSymbol(setting);
			DrawPolygon(polygon, fillSymbol);
		}

		public void DrawRectangle(Rectangle rectangle, IFOGGradientAreaSetting setting)
		{
			var polygon = ConvertToPolygon(rectangle);
			var fillSymbol = ConvertToFillSymbol(setting);
			DrawPolygon(polygon, fillSymbol);
		}

		public void DrawRectangle(Rectangle rectangle, IFOGLineSetting setting)
		{
			var polygon = ConvertToPolygon(rectangle);
			// The line-setting fill symbol uses a null fill style, so this draws only the
			// rectangle's outline.
			var fillSymbol = ConvertToFillSymbol(setting);
			DrawPolygon(polygon, fillSymbol);
		}

		public void DrawPoint(Point location, int symbolSize, IFOGLineSetting setting)
		{
			var displayPoint = ConvertToDisplayPoint(location);
			var markerSymbol = ConvertToMarkerSymbol(symbolSize, setting);
			DrawPoint(displayPoint, markerSymbol);
		}

		public void DrawPoint(Point location, int symbolSize, IFOGAreaSetting setting)
		{
			var displayPoint = ConvertToDisplayPoint(location);
			var markerSymbol = ConvertToMarkerSymbol(symbolSize, setting);
			DrawPoint(displayPoint, markerSymbol);
		}

		public void DrawCircle(Point location, int radius, IFOGAreaSetting setting)
		{
			var displayPoint = ConvertToDisplayPoint(location);
			var displayFillSymbol = ConvertToFillSymbol(setting);
			DrawCircle(displayPoint, radius, displayFillSymbol);
		}

		public void DrawCircle(Point location, int radius, IFOGLineSetting setting)
		{
			var displayPoint = ConvertToDisplayPoint(location);
			// As with rectangles, a line setting yields an outline-only circle.
			var displayFillSymbol = ConvertToFillSymbol(setting);
			DrawCircle(displayPoint, radius, displayFillSymbol);
		}

		public void DrawString(Point location, string text, IFOGTextSetting setting)
		{
			var displayPoint = ConvertToDisplayPoint(location);
			var displayTextSymbol = ConvertToTextSymbol(setting);
			DrawText(displayPoint, displayTextSymbol, text);
		}

		public void DrawString(ITextBinding location, string text, IFOGTextSetting setting)
		{
			var displayPoint = ConvertToDisplayPoint(location.Location);
			// The binding's alignments anchor the text at its location, unlike the overload above,
			// which always centers the text.
			var displayTextSymbol = ConvertToTextSymbol(setting, location);
			DrawText(displayPoint, displayTextSymbol, text);
		}

		public void DrawVerticalString(Point location, string text, IFOGTextSetting setting)
		{
			// The text symbol's angle is in degrees.
			DrawStringWithCustomAngle(location, text, setting, 90);
		}

		public void DrawHorizontalString(Point location, string text, IFOGTextSetting setting)
		{
			DrawStringWithCustomAngle(location, text, setting, 0);
		}

		public void DrawHorizontalString(ITextBinding location, string text, IFOGTextSetting setting)
		{
			DrawStringWithCustomAngle(location, text, setting, 0);
		}

		public void DrawHorizontalString (ITextBinding location, string text, IFOGTextSetting setting, IFOGColorSetting backgroundColorSetting)
		{
			DrawStringWithCustomAngle(location, text, setting, 0, CreateColor(backgroundColorSetting.Color));
		}

		public void DrawImage(Image image, Point point)
		{
			// Images are not supported on this drawer; callers must avoid both DrawImage
			// overloads.
			throw new NotSupportedException();
		}

		public void DrawImage(Image image, Rectangle rectangle)
		{
			throw new NotSupportedException();
		}

		public Size GetStringSize(string text, IFOGTextSetting setting)
		{
			var textSymbol = ConvertToTextSymbol(setting);
			return GetStringSize(text, textSymbol);
		}

		public Size GetStringSize(string text, Font font)
		{
			// Black is only a placeholder here, since measuring does not depend on the color.
			var textSymbol = ConvertToTextSymbol(font, Color.Black);
			return GetStringSize(text, textSymbol);
		}

		public RectangleF GetVisibleBoundsRectangle()
		{
			Rectangle rect = this.ExtentForDrawers;
			return new RectangleF(rect.X, this.ExtentForDrawers.Y, this.ExtentForDrawers.Width, this.ExtentForDrawers.Height);
		}

		public IOperationToken ApplyTransparency(float transparencyCoefficient)
		{
			// Only colors created after this call are affected; symbols that already exist keep
			// their colors.
			this.Transparency = transparencyCoefficient;
			// Disposing the returned token sets Transparency back to 1, not to the value it had
			// before this call.
			return new TransparencyToken(this);
		}

		public bool ScaleSymbolsAccordingToUnits { get; set; }

		#region DPI calculation

		public float DpiX { get { return this.Resolution; } }
		public float DpiY { get { return this.Resolution; } }
		public float AverageDpi { get { return this.Resolution; } }
		/// <summary>
		/// Returns a fixed value of 10.
		/// </summary>
		public int TerrainLevelEpsolon { get { return 10; } }

		#endregion

		public IOperationToken RequestOutputClipingWithIntersection(RectangleF clipRectangle)
		{
			// The token captures the current clip rectangle and envelope before they are replaced,
			// so disposing it restores exactly the state from before this call.
			IOperationToken operationToken = new ClipGeometryToken(this);
			// Intersecting with the current clip means nested requests can only shrink the clip
			// area and never widen it.
			clipRectangle.Intersect(this.ClipRectangle);
			var clipGeometry = ConvertToPolygon(Rectangle.Round(clipRectangle));
			// The envelope is cloned because the token holds the current instance, and
			// intersecting that instance in place would also change the state the token restores.
			var clipExtent = (IEnvelope)((IClone)this.ClipEnvelope).Clone(); // Work with this envelope's copy
			clipExtent.Intersect(clipGeometry.Envelope);
			this.ClipRectangle = clipRectangle;
			this.ClipEnvelope = clipExtent;
			return operationToken;
		}

		public void DrawViaBuffer(DrawMethod doDrawing, IFogBitmap bufferBitmap, bool bufferBitmapIsObsolete, Rectangle rectangle)
		{
			// The delegate runs directly on this drawer; no intermediate bitmap is drawn to.
			doDrawing(this);
		}

		public float PointsPerUnit { 
			get {
				// Points per drawer pixel; for example, at a resolution of 96 a pixel is 72 / 96 =
				// 0.75 points.
				return 72 / this.Resolution;
			}
		}

		public int ConvertFromPointsToUnits (float valueInPoints)
		{
			// Truncates toward zero; at a resolution of 96, 12 points gives 12 / 0.75 = 16 pixels,
			// and 11.9 points gives 15.
			return (int)(valueInPoints / this.PointsPerUnit);
		}

		#endregion

		#region DrawTime converters

		protected IPoint ConvertToDisplayPoint(Point internalPoint)
		{
			// X needs no offset, because ExtentForDrawers already starts at XMin times the
			// resolution. Y is mirrored inside the extent: with YMin 0, YMax 10 and a resolution
			// of 100, drawer Y 200 maps to 0 + 10 - 2 = 8, so drawer Y equal to YMin times the
			// resolution lands on YMax, the top.
			return new PointClass
			{
				X = internalPoint.X / this.Resolution,
				Y = this.ExtentInLayout.YMin + this.ExtentInLayout.YMax - internalPoint.Y / this.Resolution,
				SpatialReference = this.ExtentInLayout.SpatialReference
			};
		}

		protected IColor CreateColor(Color color)
		{
			byte transparency;
			// Clamps the coefficient to the ESRI 0 to 255 byte range, where 255 is opaque; for
			// example, 0.5 gives (int)127.5 = 127.
			if (this.Transparency <= 0)
				transparency = 0;
			else if (this.Transparency >= 1.0f)
				transparency = 255;
			else
				transparency = byte.Parse(((int)(255.0f*Transparency)).ToString());
			// Only the two extremes use real ESRI transparency. Any value in between is imitated
			// by blending the color toward white and keeping it opaque.
			if (transparency == 0 || transparency == 255)
			{
				var result = color.Convert();
				result.Transparency = transparency;
				return result;
			}
			var transpColor = LightenColorByTransparency(color);
			return transpColor.Convert();
		}

		private Color LightenColorByTransparency (Color originalColor)
		{
			// The lightening ratio is the missing opacity, so a coefficient of 0.75 moves each
			// channel a quarter of the way toward 255.
			var ratio = 1.0f - this.Transparency;
			return Color.FromArgb(
				255,
				this.IncreaseColorComponent(originalColor.R, ratio),
				this.IncreaseColorComponent(originalColor.G, ratio),
				this.IncreaseColorComponent(originalColor.B, ratio));
		}

		private int IncreaseColorComponent (int color, float ratio)
		{
			// Moves the channel toward white by the given share of its remaining distance; for
			// example, channel 100 with ratio 0.5 gives 100 + (int)(155 * 0.5) = 177. Math.Min
			// keeps the result at or below 255.
			return Math.Min(255, color + (int)((255 - color) * ratio));
		}

		/// <summary>
		/// Same mapping as the Point overload, without rounding to whole pixels first.
		/// </summary>
		protected IPoint ConvertToDisplayPoint(PointF internalPoint)
		{
			return new PointClass
			{
				X = internalPoint.X / this.Resolution,
				Y = this.ExtentInLayout.YMin + this.ExtentInLayout.YMax - internalPoint.Y / this.Resolution,
				SpatialReference = this.ExtentInLayout.SpatialReference
			};
		}

		protected ILineSymbol ConvertToLineSymbol(IFOGLineSetting setting)
		{
			var lineStyle = ConvertToLineStyle(setting.DashStyle);
			var lineColor = CreateColor(setting.Color);
            // A plain simple line symbol cannot carry an arrow or a template-based dash, so either
            // of these needs a cartographic symbol built from a template of the mapped style.
            bool needSpecialTemplate = setting.AddArrowToEnd || setting.DashStyle != DashStyle.Solid;
			if (needSpecialTemplate)
			{
				return GraphicalUtils.CreateCartographicLineSymbol(GraphicalUtils.CreateLineTemplateForSimpleStyle(lineStyle), setting.Width, lineColor, setting.AddArrowToEnd);
			}
			return (ILineSymbol)GraphicalUtils.CreateSimpleLineSymbol(lineStyle, setting.Width, lineColor);
		}

		protected IPolygon ConvertToPolygon(Rectangle rectangle)
		{
			// Corners go left-top, left-bottom, right-bottom, right-top; after the Y flip this is
			// the same ring in layout coordinates.
			return ConvertToPolygon(new[] {
				new Point(rectangle.Left, rectangle.Top),
				new Point(rectangle.Left, rectangle.Bottom),
				new Point(rectangle.Right, rectangle.Bottom),
				new Point(rectangle.Right, rectangle.Top)
			});
		}

		protected IPolygon ConvertToPolygon(RectangleF rectangle)
		{
			return ConvertToPolygon(new[]
			{
				new PointF(rectangle.Left, rectangle.Top),
				new PointF(rectangle.Left, rectangle.Bottom),
				new PointF(rectangle.Right, rectangle.Bottom),
				new PointF(rectangle.Right, rectangle.Top)
			});
		}

		protected IPolyline ConvertToPolyline(params Point[] points)
		{
			var pp = points.Select(point => this.ConvertToDisplayPoint(point)).ToList();
			// Marking the geometry as known simple lets later topological operations such as Clip
			// skip simplification, so the caller's points are assumed to form a valid,
			// non-self-intersecting shape.
			var result = GeometryUtils.CreatePolyline(pp);
			((ITopologicalOperator2)result).IsKnownSimple = true;
			return result;
		}

		protected IPolygon ConvertToPolygon(params Point[] points)
		{
			var pp = points.Select(point => this.ConvertToDisplayPoint(point)).ToList();
			var result = GeometryUtils.CreatePolygon(pp);
			((ITopologicalOperator2)result).IsKnownSimple = true;
			return result;
		}

		protected IPolygon ConvertToPolygon(params PointF[] points)
		{
			var pp = points.Select(point => this.ConvertToDisplayPoint(point)).ToList();
			var result = GeometryUtils.CreatePolygon(pp);
			((ITopologicalOperator2)result).IsKnownSimple = true;
			return result;
		}
		#endregion

		#region Clipping

		/// <summary>
		/// Token whose Dispose does nothing, for operations that have no state to restore.
		/// </summary>
		protected class DummyToken : IOperationToken
		{
			public void Dispose ()
			{
			}
		}

		/// <summary>
		/// Restores the drawer's clip envelope and clip rectangle, captured at construction, when
		/// disposed; a second Dispose does nothing because the drawer reference is cleared.
		/// </summary>
		protected class ClipGeometryToken: IOperationToken
		{
			private BaseEsriDisplayDrawer m_drawer;
			private IEnvelope m_originalClipEnvelope;
			private RectangleF m_originalClipRectangle;

			public ClipGeometryToken(BaseEsriDisplayDrawer drawer)
			{
				this.m_drawer = drawer;
				this.m_originalClipEnvelope = this.m_drawer.ClipEnvelope;
				this.m_originalClipRectangle = this.m_drawer.ClipRectangle;
			}

			public void Dispose()
			{
				if (this.m_drawer != null)
				{
					m_drawer.ClipEnvelope = this.m_originalClipEnvelope;
					m_drawer.ClipRectangle = this.m_originalClipRectangle;
				}
				this.m_drawer = null;
				this.m_originalClipEnvelope = null;
			}
		}

		/// <summary>
		/// Resets the drawer's transparency to opaque when disposed; repeated Dispose calls do
		/// nothing after the first.
		/// </summary>
		protected class TransparencyToken : IOperationToken
		{
			private BaseEsriDisplayDrawer m_graphicsDrawer;

			public TransparencyToken(BaseEsriDisplayDrawer graphicsDrawer)
			{
				this.m_graphicsDrawer = graphicsDrawer;
			}

			public void Dispose()
			{
				if (this.m_graphicsDrawer != null)
				{
					this.m_graphicsDrawer.Transparency = 1;
				}
				this.m_graphicsDrawer = null;
			}
		}
		
		/// <summary>
		/// Clips the geometry in place, so the caller's object is changed and may become empty,
		/// which the Draw methods then check.
		/// </summary>
		protected void ClipIfRequired(IGeometry geometry)
		{
			if (this.ClipEnvelope != null)
			{
				ITopologicalOperator esriTopologicalOperator = geometry as ITopologicalOperator;
				esriTopologicalOperator.Clip(this.ClipEnvelope);
			}
		}

		/// <summary>
		/// Points and text are not cut geometrically: they are drawn whole or skipped, depending
		/// only on whether the anchor point lies inside ClipEnvelope.
		/// </summary>
		protected bool FitsClippingExtent(IPoint point)
		{
			if (this.ClipEnvelope == null)
			{
				return true;
			}
			else
			{
				var spatialOperator = this.ClipEnvelope as IRelationalOperator;
				return spatialOperator.Contains(point);
			}
		}

		#endregion

		#region Drawing

		protected esriSimpleLineStyle ConvertToLineStyle(DashStyle lineStyle)
		{
			switch (lineStyle)
			{
				case DashStyle.Dash:
					return esriSimpleLineStyle.esriSLSDash;
				case DashStyle.DashDot:
					return esriSimpleLineStyle.esriSLSDashDot;
				case DashStyle.DashDotDot:
					return esriSimpleLineStyle.esriSLSDashDotDot;
				case DashStyle.Dot:
					return esriSimpleLineStyle.esriSLSDot;
				case DashStyle.Solid:
					return esriSimpleLineStyle.esriSLSSolid;
                // ESRI simple styles have no custom dash pattern, so Custom, like any unmatched
                // value, draws solid.
                case DashStyle.Custom:
                    return esriSimpleLineStyle.esriSLSSolid;
				default:
					return esriSimpleLineStyle.esriSLSSolid;
			}
		}

		protected virtual void DrawPolyline(IPolyline polyline, ILineSymbol lineSymbol)
		{
			ClipIfRequired(polyline);
			// A line lying entirely outside the clip area becomes empty after clipping and is
			// skipped, so nothing reaches the display.
			if (polyline.IsEmpty) {
				return;
			}
			this.Display.SetSymbol((ISymbol)lineSymbol);
			this.Display.DrawPolyline(polyline);
		}

		protected virtual void DrawPolygon(IPolygon polygon, IFillSymbol fillSymbol)
		{
			ClipIfRequired(polygon);
			if (polygon.IsEmpty || polygon.Envelope == null) {
				return;
			}

			try
			{
				IPolygon geometry = (IPolygon)polygon;
				// A polygon with zero width or zero height has no area to fill, so only its
				// outline is drawn, as a polyline; if the fill symbol has no outline, nothing is
				// drawn.
				if (polygon.Envelope.Width != 0 && polygon.Envelope.Height != 0)
				{
					this.Display.SetSymbol((ISymbol)fillSymbol);
					this.Display.DrawPolygon((IGeometry)geometry);
				}
				else if (null != fillSymbol.Outline)
				{
					this.Display.SetSymbol((ISymbol)fillSymbol.Outline);
					this.Display.DrawPolyline((IGeometry)geometry);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// The radius is given in drawer pixels and divided by the resolution to get layout units;
		/// for example, 48 pixels at a resolution of 96 gives 0.5.
		/// </summary>
		protected void DrawCircle (IPoint point, int radius, IFillSymbol fillSymbol)
		{
			double esriRadius = radius / this.Resolution;
			this.DrawPolygon(GeometryUtils.CreateCirclePolygon(point, esriRadius), fillSymbol);
		}

		protected virtual void DrawText(IPoint location, ITextSymbol textSymbol, string text)
		{
			if (!FitsClippingExtent(location)) {
				return;
			}
			this.Display.SetSymbol((ISymbol)textSymbol);
			this.Display.DrawText(location, text);
		}

		/// <summary>
		/// The token changes the setting's rotate angle only for the length of the using block, so
		/// the caller's setting gets its old angle back even if drawing throws.
		/// </summary>
		protected void DrawStringWithCustomAngle(Point location, string text, IFOGTextSetting setting, float newAngle)
		{
		    using (this.ChangeAngleForTextSetting(setting, newAngle))
			{
				var displayPoint = ConvertToDisplayPoint(location);
				var displayTextSymbol = ConvertToTextSymbol(setting);
				this.DrawText(displayPoint, displayTextSymbol, text);
			}
		}

		protected void DrawStringWithCustomAngle(ITextBinding location, string text, IFOGTextSetting setting, float newAngle)
		{
		    using (this.ChangeAngleForTextSetting(setting, newAngle))
			{
				var displayPoint = ConvertToDisplayPoint(location.Location);
				var displayTextSymbol = ConvertToTextSymbol(setting, location);
				this.DrawText(displayPoint, displayTextSymbol, text);
			}
		}

		protected void DrawStringWithCustomAngle(ITextBinding location, string text, IFOGTextSetting setting, float newAngle, IColor backgroundColor)
		{
		    using (this.ChangeAngleForTextSetting(setting, newAngle))
			{
				var displayPoint = ConvertToDisplayPoint(location.Location);
				var displayTextSymbol = ConvertToTextSymbol(setting, location);
				this.DrawText(displayPoint, displayTextSymbol, text);
			}
		}

		protected virtual void DrawPoint(IPoint point, IMarkerSymbol markerSymbol)
		{
			if (!FitsClippingExtent(point)) {
				return;
			}
			this.Display.SetSymbol((ISymbol)markerSymbol);
			this.Display.DrawPoint(point);
		}

		#endregion

		#region Symbols conversion

		/// <summary>
		/// Changes the shared setting object in place: it stores the current RotateAngle.Value,
		/// writes the new angle, and writes the stored value back on Dispose. RotateAngle must not
		/// be null.
		/// </summary>
		class TextSymbolAngleChangedToken : IOperationToken
		{
			private IFOGTextSetting m_setting;
			private float m_originalAngle;

			public TextSymbolAngleChangedToken (IFOGTextSetting setting, float newAngle)
			{
				this.m_setting = setting;
				this.m_originalAngle = setting.RotateAngle.Value;
				setting.RotateAngle.Value = newAngle;
			}

			public void Dispose()
			{
				if (this.m_setting != null)
				{
					this.m_setting.RotateAngle.Value = this.m_originalAngle;
				}
				this.m_setting = null;
			}

		}

		protected IOperationToken ChangeAngleForTextSetting(IFOGTextSetting setting, float newAngle)
		{
			return new TextSymbolAngleChangedToken(setting, newAngle);
		}

		protected IFillSymbol ConvertToFillSymbol(IFOGAreaSetting setting)
		{
			// The border is kept as the fill symbol's outline, which DrawPolygon also uses for
			// degenerate shapes.
			var lineSymbol = ConvertToLineSymbol(setting.Border);
			var backColor = CreateColor(setting.BackColor.Color);
			return (IFillSymbol)GraphicalUtils.CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSSolid, backColor, (ISymbol)lineSymbol);
		}

		protected IFillSymbol ConvertToFillSymbol(IFOGColorSetting setting)
		{
			var backColor = CreateColor(setting.Color);
			return (IFillSymbol)GraphicalUtils.CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSSolid, backColor, null);
		}

		protected IFillSymbol ConvertToFillSymbol(IFOGGradientAreaSetting setting)
		{
			var borderliner = ConvertToLineSymbol(setting.Border);
			var toRGBColor = CreateColor(setting.ToColor.Color);
			var fromRGBColor = CreateColor(setting.FromColor.Color);
			// Only the two colors and the fixed value of 100 reach the gradient symbol built by
			// GraphicalUtils.
			return GraphicalUtils.CreateGradientFillSymbol(fromRGBColor, toRGBColor, 100);
		}

		protected IFillSymbol ConvertToFillSymbol(IFOGLineSetting setting)
		{
			var lineSymbol = ConvertToLineSymbol(setting);
			var backColor = CreateColor(Color.Transparent);
			// A null fill style leaves the inside unpainted, so shapes drawn with this symbol show
			// only the outline from the line setting.
			return (IFillSymbol)GraphicalUtils.CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSNull, backColor, (ISymbol)lineSymbol);
		}

		protected esriTextHorizontalAlignment ConvertToHorizontalAlignment(StringAlignment alignment)
		{
			// Near, and any other value, maps to left; Far maps to right.
			switch (alignment)
			{
				case StringAlignment.Center:
					return esriTextHorizontalAlignment.esriTHACenter;
				case StringAlignment.Far:
					return esriTextHorizontalAlignment.esriTHARight;
				default:
					return esriTextHorizontalAlignment.esriTHALeft;
			}
		}

		protected esriTextVerticalAlignment ConvertToVerticalAlignment(StringAlignment alignment)
		{
			// For vertical placement Near maps to top and Far to bottom, in line with the downward
			// Y axis of drawer coordinates.
			switch (alignment)
			{
				case StringAlignment.Center:
					return esriTextVerticalAlignment.esriTVACenter;
				case StringAlignment.Far:
					return esriTextVerticalAlignment.esriTVABottom;
				default:
					return esriTextVerticalAlignment.esriTVATop;
			}
		}
		
		protected ITextSymbol ConvertToTextSymbol(IFOGTextSetting setting, ITextBinding binding)
		{
			var color = CreateColor(setting.Color.Color);
			var result = GraphicalUtils.CreateTextSymbol(setting.Font.Font, color, ConvertToHorizontalAlignment(binding.HorizontalAlignment), ConvertToVerticalAlignment(binding.VerticalAlignment));
			this.ApplyAngleToSymbol(result, setting.RotateAngle.Value);
			return result;
		}

		protected ITextSymbol ConvertToTextSymbol(IFOGTextSetting setting)
		{
			var result = ConvertToTextSymbol(setting.Font.Font, setting.Color.Color);
			this.ApplyAngleToSymbol(result, setting.RotateAngle.Value);
			return result;
		}

		protected void ApplyAngleToSymbol(ITextSymbol symbol, double angle)
		{
			symbol.Angle = angle;
			var formattedTextSymbol = (IFormattedTextSymbol)symbol;
			// A zero angle uses horizontal direction; any other angle switches the formatted
			// symbol to angled direction so that the Angle value is applied.
			formattedTextSymbol.Direction = angle != 0 ? esriTextDirection.esriTDAngle : esriTextDirection.esriTDHorizontal;
		}

		protected ITextSymbol ConvertToTextSymbol(Font font, Color rgbColor)
		{
			var color = CreateColor(rgbColor);
			return GraphicalUtils.CreateTextSymbol(font, color, esriTextHorizontalAlignment.esriTHACenter, esriTextVerticalAlignment.esriTVACenter);
		}

		protected IMarkerSymbol ConvertToMarkerSymbol(int symbolSize, IFOGLineSetting setting)
		{
			var color = CreateColor(setting.Color);
			return (IMarkerSymbol)GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle, symbolSize, color, null, 0);
		}

		protected IMarkerSymbol ConvertToMarkerSymbol(int symbolSize, IFOGAreaSetting setting)
		{
			var color = CreateColor(setting.BackColor.Color);
			var outlineColor = CreateColor(setting.ForeColor.Color);
			// Unlike the line-setting marker, this one gets an outline in ForeColor and passes 1
			// where that overload passes a null color and 0.
			return (IMarkerSymbol)GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle, symbolSize, color, outlineColor, 1);
		}

		protected Size GetStringSize(string text, ITextSymbol textSymbol)
		{
			double displayWidth, displayHeight;
			textSymbol.GetTextSize(this.Display.hDC, (ITransformation)this.Display.DisplayTransformation, text, out displayWidth, out displayHeight);
			// IEEERemainder brings the angle into the range -180 to 180, so angles such as 540
			// compare equal to 180 here.
			var angle = Math.IEEERemainder(textSymbol.Angle, 360);
			if (angle == 0 || angle == 180 || angle == -180)
			{
				return new Size(
					this.ConvertTextSizeInPointsToDrawingSize(displayWidth),
					this.ConvertTextSizeInPointsToDrawingSize(displayHeight));
			}
			else
			{
				angle = angle / 180d * Math.PI;
				// Size of the box around the rotated text. For example, width 10 and height 4 at
				// 90 degrees give about 4 wide and 10 tall, and at 45 degrees both sides are about
				// 9.9.
				var rotatedDisplayWidth = displayWidth*Math.Abs(Math.Cos(angle)) + displayHeight*Math.Abs(Math.Sin(angle));
				var rotatedDisplayHeight = displayWidth*Math.Abs(Math.Sin(angle)) + displayHeight*Math.Abs(Math.Cos(angle));
				return new Size(
					this.ConvertTextSizeInPointsToDrawingSize(rotatedDisplayWidth),
					this.ConvertTextSizeInPointsToDrawingSize(rotatedDisplayHeight));
			}
		}
		
		protected int ConvertTextSizeInPointsToDrawingSize(double displaySize)
		{
			double unitsPerInch = GetUnitsPerInch();

			// Calcuate font size based on the display's resolution
			return (int)Math.Round((displaySize / 72) * unitsPerInch * this.Resolution);
		}

		protected double GetUnitsPerInch()
		{
			// Number of display units in one inch, for example 2.54 when the display
			// transformation works in centimeters.
			IUnitConverter unitConverter = new UnitConverter();
			return unitConverter.ConvertUnits(
				1, 
				esriUnits.esriInches, 
				Display.DisplayTransformation.Units);
		}

		#endregion

        #region IDisposable Members

        public virtual void Dispose()
        {
            // Only the references are dropped; drawing calls that use Display or ExtentInLayout
            // must not be made after this.
            this.Display = null;
            this.ExtentInLayout = null;
        }

        #endregion
    }
}
