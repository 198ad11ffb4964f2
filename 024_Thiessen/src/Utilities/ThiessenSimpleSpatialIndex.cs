/*
 * Buckets geometries into a square grid so that a lookup by point touches only one cell's list.
 * The grid origin stays NaN until the first AddGeometry, which places it at the centre of that
 * geometry's extent. Each geometry is then listed in every cell its extent covers. Point queries
 * map the point to a cell and return that cell's list. Cell coordinates are offsets from the
 * origin divided by the edge length, passed to ThiessenIndexPair as doubles.
 */
using System.Collections.Generic;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Core.Classic.Fortune;
using Thiessen.Topology;

namespace Thiessen.Utilities
{
    public class ThiessenSimpleSpatialIndex<T> where T : IThiessenExtentProvider
    {
        #region Construction

        public ThiessenSimpleSpatialIndex()
            : this(100) { }

        public ThiessenSimpleSpatialIndex(double spatialIndexEdgeLength)
        {
            SpatialIndexEdgeLength = spatialIndexEdgeLength;
            GeometryByExtent = new Dictionary<ThiessenIndexPair, List<T>>();
            SpatialIndexStartX = double.NaN;
            SpatialIndexStartY = double.NaN;
        }

        #endregion





        #region Private members

        private double SpatialIndexEdgeLength { get; set; }
        private double SpatialIndexStartX { get; set; }
        private double SpatialIndexStartY { get; set; }

        /// <summary>-
        /// This dictionary, just like a spatial index on a grid.
        /// provides access by cells of certain size, so the indices are in
        /// the relative scale corresponding to the SpatilaIndexEdgeLength
        /// </summary>
        private Dictionary<ThiessenIndexPair, List<T>> GeometryByExtent { get; set; }

        private ThiessenIndexPair GetIndexPair(FortuneVector point)
        {
            // Example: with origin x 1000, edge length 250 and point x 1600, the offset is 600 /
            // 250 = 2.4, and ThiessenIndexPair turns that into a cell. Before the first
            // AddGeometry the origin is NaN, so both offsets are NaN.
            var result = new ThiessenIndexPair(
                 (point.X - SpatialIndexStartX) / SpatialIndexEdgeLength,
                 (point.Y - SpatialIndexStartY) / SpatialIndexEdgeLength);

            return result;
        }

        /// <summary>
        /// This uses the same mapping as the FortuneVector overload; the two must stay identical,
        /// or the same location would land in different cells depending on the point's type.
        /// </summary>
        private ThiessenIndexPair GetIndexPair(ISimpleTopologyVertex point)
        {
            var result = new ThiessenIndexPair(
                 (point.X - SpatialIndexStartX) / SpatialIndexEdgeLength,
                 (point.Y - SpatialIndexStartY) / SpatialIndexEdgeLength);

            return result;
        }

        #endregion

         







        #region Public Methods

        /// <summary>
        /// A hit returns the stored list itself, so changes to it alter the index; a miss returns a
        /// fresh empty list that is not stored.
        /// </summary>
        public List<T> GetCellIntersectingGeometries(ThiessenIndexPair indexCell)
        {
            List<T> result;
            if (GeometryByExtent.TryGetValue(indexCell, out result))
            {
                return result;
            }

            return new List<T>();
        }


        public List<T> GetPotentiallyIntersectingGeometries(FortuneVector point)
        {
            var cellIndex = GetIndexPair(point);
            return GetCellIntersectingGeometries(cellIndex);
        }

        public List<T> GetPotentiallyIntersectingGeometries(ISimpleTopologyVertex point)
        {
            var cellIndex = GetIndexPair(point);
            return GetCellIntersectingGeometries(cellIndex);
        }

        /// <summary>
        /// From is computed from the envelope's minimum corner and To from its maximum corner,
        /// using the same mapping as GetIndexPair.
        /// </summary>
        public ThiessenSpatialIndexExtent GetIndexCoverage(Extent shapeEnvelope)
        {
            return new ThiessenSpatialIndexExtent
            {
                From = new ThiessenIndexPair(
                    (shapeEnvelope.XMin - SpatialIndexStartX) / SpatialIndexEdgeLength,
                    (shapeEnvelope.YMin - SpatialIndexStartY) / SpatialIndexEdgeLength),

                To = new ThiessenIndexPair(
                   (shapeEnvelope.XMax - SpatialIndexStartX) / SpatialIndexEdgeLength,
                   (shapeEnvelope.YMax - SpatialIndexStartY) / SpatialIndexEdgeLength),

            };
        }

        public void AddGeometry(T geometry)
        {
            // The origin is fixed once, by the first geometry added; later geometries may lie at
            // negative offsets from it.
            if (double.IsNaN(SpatialIndexStartX) || double.IsNaN(SpatialIndexStartY))
            {
                SpatialIndexStartX = (geometry.ThiessenExtent.XMax + geometry.ThiessenExtent.XMin) / 2d;
                SpatialIndexStartY = (geometry.ThiessenExtent.YMax + geometry.ThiessenExtent.YMin) / 2d;
            }

            var coverage = GetIndexCoverage(geometry.ThiessenExtent);

            List<T> listOfShapes;
            // Adding the same geometry twice lists it twice in each covered cell, since List.Add
            // does not check for duplicates.
            foreach (var indexCell in coverage.AllIndexCells())
            {
                if (!GeometryByExtent.TryGetValue(indexCell, out listOfShapes))
                {
                    listOfShapes = new List<T>();
                    GeometryByExtent[indexCell] = listOfShapes;
                }

                listOfShapes.Add(geometry);
            }
        }

        #endregion
    }
}
