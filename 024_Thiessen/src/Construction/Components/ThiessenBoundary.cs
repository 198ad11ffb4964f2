/*
 * Represents a Thiessen boundary in two forms: a list of Thiessen rings kept in an internal
 * ThiessenPolygon, and an engine polygon used for extent, intersection and raw output. The two
 * forms are filled independently. A boundary created with new has no rings and a null
 * BoundaryAsPolygon until callers add rings and set the polygon.
 */
using System.Collections;
using System.Collections.Generic;
using Thiessen.CoreGeometry;
using System.Linq;

namespace Thiessen.Construction.Components
{
    public class ThiessenBoundary : IThiessenBoundaryImpl, IThiessenBoundary
    {
        readonly IThiessenPolygon m_constitutingPolygon
            = new ThiessenPolygon();

        public void Add( IThiessenRing ring )
        {
            m_constitutingPolygon.AddRing( ring );
        }

        /// <summary>
        /// Emptiness depends only on the ring list, not on BoundaryAsPolygon.
        /// </summary>
        public bool IsEmpty
        {
            get { return m_constitutingPolygon.RingCount == 0; }
        }

        public IEnumerator<IThiessenRing> GetEnumerator()
        {
            return m_constitutingPolygon.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        int IThiessenBoundaryImpl.RingCount
        {
            get { return m_constitutingPolygon.RingCount; }
        }

        public IEnginePolygon BoundaryAsPolygon { get; set; }



        IThiessenRing IThiessenBoundaryImpl.this[ int i ]
        {
            get { return m_constitutingPolygon[ i ]; }
        }

        /// <summary>
        /// Goes through the simple constructor, so every edge of every ring in the result has
        /// IsAbsoluteBoundary false.
        /// </summary>
        public static IThiessenBoundary FromPolygon( IEnginePolygon polygon )
        {
            var constructor = new SimpleThiessenBoundaryConstructor { BoundaryPolygon = polygon };
            return constructor.Construct();
        }


        public Thiessen.Core.Classic.Diagrams.Extent CalculateExtent()
        {
            return BoundaryAsPolygon.ShapeExtent;
        }

        public IEnginePolyline Intersect(IThiessenSegment newSegment)
        {
            // Clips the segment's geometry by the engine polygon, not by the Thiessen rings.
            return BoundaryAsPolygon.Intersect(newSegment.Segment);
        }

        public virtual IThiessenResultPolygonRawData ToRawData()
        {
            return new ThiessenResultPredefinedPolygonRawData() { Polygon = BoundaryAsPolygon };
        }
    }
}
