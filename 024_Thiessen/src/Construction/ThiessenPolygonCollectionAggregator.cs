/*
 * Collects polygon collections from successive pieces into one total collection keyed by oid. The
 * first collection appended after a Reset is taken over as it is. Each later one is first
 * generalized at half the tolerance, and then merged in: a polygon whose oid already exists gets
 * its shape appended to the existing shape, and any other polygon is added.
 */
using Thiessen.Topology;

namespace Thiessen.Construction
{
    public class ThiessenPolygonCollectionAggregator : IThiessenPolygonCollectionAggregator
    {
        #region IThiessenPolygonCollectionAggregator Members

        public double Tolerance { get; set; }
        public IThiessenResultPolygonsCollection PolygonCollection { get; private set; }

        /// <summary>
        /// Clearing the collection makes the next AppendCollection take its argument unchanged as
        /// the new total.
        /// </summary>
        public void Reset()
        {
            PolygonCollection = null;
        }

        public void AppendCollection(IThiessenResultPolygonsCollection collection)
        {
            // The first collection is stored as it is, without generalization.
            if (PolygonCollection == null)
            {
                PolygonCollection = collection;
            }
            else
            {
                JoinCurrentPolygonsWithAgregatedCollection(collection);
            }
        }

        #endregion

        #region Private Methods – DataAggregation 

        /// <summary>
        /// Join current polygons with total polygon collection
        /// </summary>
        /// <param name="currentPolygons"></param>
        private void JoinCurrentPolygonsWithAgregatedCollection(IThiessenResultPolygonsCollection currentPolygons)
        {
            // Only the incoming collection is generalized here; the collection already held is
            // left untouched.
            currentPolygons = GeneralizePolygons(currentPolygons);
            foreach (int oid in currentPolygons.Oids)
            {
                IThiessenResultantPolygon currentPolygon = currentPolygons[oid];
                IThiessenResultantPolygon totalPolygon;
                // Lookup by oid: a non-null result means an earlier piece already produced a
                // polygon for that oid.
                if ((totalPolygon = PolygonCollection[oid]) != null)
                {
                    // common case when oid polygon covers several sub boundaries
                    UnionResultantPolygons(currentPolygon, totalPolygon);
                }
                else
                {
                    // rare case when oid polygon lies on borders of several sub boundaries
                    PolygonCollection.Add(currentPolygon);
                }
            }
        }

        private void UnionResultantPolygons(IThiessenResultantPolygon currentPolygon, IThiessenResultantPolygon totalPolygon)
        {
            totalPolygon.Shape.AppendPolygon(currentPolygon.Shape);
        }

        /// <summary>
        /// Builds a topology over the collection, simplifies it at half the tolerance (tolerance
        /// 0.4 gives 0.2), and returns the updated polygons.
        /// </summary>
        private IThiessenResultPolygonsCollection GeneralizePolygons(IThiessenResultPolygonsCollection currentPolygons)
        {
            var topology = new SimplePolygonTopology();
            topology.BuildTopology(currentPolygons);
            topology.Generalize(0.5 * Tolerance);
            return topology.ConstructUpdatedPolygons();
        }

        #endregion
    }
}
