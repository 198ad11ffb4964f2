/*
 * Copies an engine polyline into a SimplifiedPolyline made of plain GeometryLine pieces, together
 * with a copy of its extent, so later steps need no engine objects. The converter keeps no state,
 * so the shared Default instance serves every caller.
 */
using Thiessen.Core.Classic.Diagrams;
using Thiessen.CoreGeometry;
using Thiessen.Utilities;

namespace Thiessen.Construction.Components
{
    /// <summary>
    /// Turns an engine polyline into plain line pieces with its extent.
    /// </summary>
    public class SimplifiedPolylineConverter
    {
        private static readonly SimplifiedPolylineConverter s_default = new SimplifiedPolylineConverter();

        public static SimplifiedPolylineConverter Default
        {
            get { return s_default; }
        }

        public SimplifiedPolyline ConvertToSimplifiedPolyline(IEnginePolyline polyline)
        {
            var result = new SimplifiedPolyline();
            Extent extent = polyline.ShapeExtent;
            // A polyline without an extent leaves PolylineExtent as SimplifiedPolyline sets it.
            if (extent != null)
            {
                // A new Extent is built from the four bounds, so the result does not hold the
                // engine's extent object.
                result.PolylineExtent = new Extent(extent.XMin, extent.YMin, extent.XMax, extent.YMax);
            }

            foreach (IEngineSegment segment in polyline.ToSegments())
            {
                IEnginePoint from = segment.FromPoint;
                double fromX = from.X;
                double fromY = from.Y;
                IEnginePoint to = segment.ToPoint;
                // Only the end points are kept, so a curved segment becomes a straight line
                // between them.
                result.Segments.Add(new GeometryLine(fromX, fromY, to.X, to.Y));
            }

            return result;
        }
    }
}
