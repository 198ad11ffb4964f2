using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Common.Utilities
{
    /// <summary>
    /// A uniform grid that maps cells to every item whose envelope overlaps them. It is a coarse
    /// filter: the items returned for a point still need an exact test.
    /// </summary>
    public class SimpleSpatialIndex<T> where T : IExtentProvider
    {
        private readonly Dictionary<KeyValuePair<int, int>, List<T>> m_itemsByCell =
            new Dictionary<KeyValuePair<int, int>, List<T>>();

        private double m_startX = double.NaN;
        private double m_startY = double.NaN;

        /// <summary>
        /// The default cell edge length is 100 coordinate units.
        /// </summary>
        public SimpleSpatialIndex()
            : this(100)
        {
        }

        public SimpleSpatialIndex(double cellEdgeLength)
        {
            CellEdgeLength = cellEdgeLength;
        }

        public double CellEdgeLength { get; private set; }

        /// <summary>
        /// Registers the item in every cell its envelope covers. The centre of the first item's
        /// envelope becomes the grid origin.
        /// </summary>
        public void AddGeometry(T item)
        {
            IEnvelope envelope = item.Envelope;
            if (double.IsNaN(m_startX) || double.IsNaN(m_startY))
            {
                m_startX = (envelope.XMin + envelope.XMax) / 2d;
                m_startY = (envelope.YMin + envelope.YMax) / 2d;
            }

            int fromX = ToCell(envelope.XMin, m_startX);
            int toX = ToCell(envelope.XMax, m_startX);
            int fromY = ToCell(envelope.YMin, m_startY);
            int toY = ToCell(envelope.YMax, m_startY);
            for (int x = fromX; x <= toX; x++)
            {
                for (int y = fromY; y <= toY; y++)
                {
                    var cell = new KeyValuePair<int, int>(x, y);
                    List<T> items;
                    if (!m_itemsByCell.TryGetValue(cell, out items))
                    {
                        items = new List<T>();
                        m_itemsByCell[cell] = items;
                    }
                    items.Add(item);
                }
            }
        }

        /// <summary>
        /// The items registered in the cell holding the point; empty when nothing was added there.
        /// </summary>
        public IEnumerable<T> GetPotentiallyIntersectingGeometries(IPoint point)
        {
            if (double.IsNaN(m_startX) || double.IsNaN(m_startY))
            {
                return new T[0];
            }

            var cell = new KeyValuePair<int, int>(ToCell(point.X, m_startX), ToCell(point.Y, m_startY));
            List<T> items;
            return m_itemsByCell.TryGetValue(cell, out items) ? items.ToArray() : new T[0];
        }

        private int ToCell(double coordinate, double start)
        {
            double value = Math.Floor((coordinate - start) / CellEdgeLength);
            return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, value));
        }
    }
}
