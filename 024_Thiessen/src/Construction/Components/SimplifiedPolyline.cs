/*
 * Pairs a list of line segments, created empty and never replaced, with an extent that callers set
 * separately.
 */
using System.Collections.Generic;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Utilities;

namespace Thiessen.Construction.Components
{
    public class SimplifiedPolyline
    {
        public SimplifiedPolyline()
        {
            Segments = new List<GeometryLine>();
        }

        public Extent PolylineExtent { get; set; }
        public IList<GeometryLine> Segments { get; private set; }
    }
}
