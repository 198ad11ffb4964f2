/*
 * Drawing surface used by the profile areas. Lines, polygons, rectangles, points, circles, strings
 * and images are drawn with a settings object, and the overload chosen decides whether line, area,
 * gradient, colour or text styling applies. The drawer also measures strings, reports its visible
 * bounds and converts points to units. ApplyTransparency and RequestOutputClipingWithIntersection
 * return IOperationToken objects, and DrawViaBuffer takes a drawing callback together with a
 * bitmap buffer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
    public interface ISimpleDrawer : IDisposable
    {
        void DrawLine(Point start, Point end, IFOGLineSetting setting);

        /// <summary>
        /// Fill style is chosen by overload: a plain area setting or a gradient area setting.
        /// </summary>
        void DrawPolygon(Point[] points, IFOGAreaSetting setting);
        void DrawPolygon(Point[] points, IFOGGradientAreaSetting setting);

        /// <summary>
        /// The setting type picks among four rectangle styles: a plain colour, an area fill, a
        /// gradient fill or a line setting.
        /// </summary>
        void DrawRectangle(Rectangle rectangle, IFOGColorSetting setting);
        void DrawRectangle(Rectangle rectangle, IFOGAreaSetting setting);
        void DrawRectangle(Rectangle rectangle, IFOGGradientAreaSetting setting);
        void DrawRectangle(Rectangle rectangle, IFOGLineSetting setting);

        void DrawPoint(Point location, Int32 symbolSize, IFOGLineSetting setting);
        void DrawPoint(Point location, Int32 symbolSize, IFOGAreaSetting setting);

        void DrawCircle(Point location, Int32 radius, IFOGAreaSetting setting);
        void DrawCircle(Point location, Int32 radius, IFOGLineSetting setting);

        void DrawString(Point location, String text, IFOGTextSetting setting);
        /// <summary>
        /// The ITextBinding overloads take a location plus vertical and horizontal alignment in
        /// place of a bare point. One of them also takes a background colour setting.
        /// </summary>
        void DrawString(ITextBinding location, String text, IFOGTextSetting setting);
        void DrawVerticalString(Point location, String text, IFOGTextSetting setting);
        void DrawHorizontalString(Point location, String text, IFOGTextSetting setting);
        void DrawHorizontalString(ITextBinding location, String text, IFOGTextSetting setting);
        void DrawHorizontalString(ITextBinding location, String text, IFOGTextSetting setting, IFOGColorSetting backgroundColorSetting);

        void DrawImage(Image image, Point point);
        void DrawImage(Image image, Rectangle rectangle);

        Size GetStringSize(String text, IFOGTextSetting setting);
        Size GetStringSize(String text, Font font);

        RectangleF GetVisibleBoundsRectangle();

        IOperationToken ApplyTransparency(Single transparencyCoefficient);

        Boolean ScaleSymbolsAccordingToUnits { set; get; }

        Single PointsPerUnit { get; }
        Int32 TerrainLevelEpsolon { get; }

        /// <summary>
        /// Takes a Single in points and returns Int32 units, so any fractional part is not kept in
        /// the result.
        /// </summary>
        Int32 ConvertFromPointsToUnits(Single valueInPoints);

        IOperationToken RequestOutputClipingWithIntersection(RectangleF clipRectangle);

        /// <summary>
        /// doDrawing is the DrawMethod callback. The bitmap, the flag that marks it obsolete and
        /// the target rectangle are passed together with it.
        /// </summary>
        void DrawViaBuffer(DrawMethod doDrawing, IFogBitmap bufferBitmap, Boolean bufferBitmapIsObsolete, 
            Rectangle rectangle);
    }
}
