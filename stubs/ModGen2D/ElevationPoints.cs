// Plain stand-in for the maker's 2D model generator: the elevation points, binned in square cells, giving
// a triangle's height (mean of the points inside it, else inverse-distance weighted from the nearest).
using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;

namespace Flooding2DTools
{
    internal class ElevationPoints
    {
        private readonly List<double> m_x = new List<double>();
        private readonly List<double> m_y = new List<double>();
        private readonly List<double> m_z = new List<double>();
        private readonly Dictionary<long, List<int>> m_bins = new Dictionary<long, List<int>>();
        private readonly double m_binSize;
        private int m_minCol = int.MaxValue, m_maxCol = int.MinValue, m_minRow = int.MaxValue, m_maxRow = int.MinValue;

        public ElevationPoints(double binSize)
        {
            m_binSize = binSize;
        }

        public int Count => m_x.Count;

        private static long Key(int col, int row)
        {
            return ((long)col << 32) ^ (uint)row;
        }

        public void Add(double x, double y, double z)
        {
            int col = (int)Math.Floor(x / m_binSize);
            int row = (int)Math.Floor(y / m_binSize);
            List<int> bin;
            if (!m_bins.TryGetValue(Key(col, row), out bin))
            {
                bin = new List<int>();
                m_bins.Add(Key(col, row), bin);
            }
            bin.Add(m_x.Count);
            m_x.Add(x);
            m_y.Add(y);
            m_z.Add(z);
            m_minCol = Math.Min(m_minCol, col);
            m_maxCol = Math.Max(m_maxCol, col);
            m_minRow = Math.Min(m_minRow, row);
            m_maxRow = Math.Max(m_maxRow, row);
        }

        /// <summary>Mean height of the points inside the triangle; false if none lies inside.</summary>
        public bool MeanInside(Coordinate a, Coordinate b, Coordinate c, out double z)
        {
            z = 0;
            double minX = Math.Min(a.X, Math.Min(b.X, c.X)), maxX = Math.Max(a.X, Math.Max(b.X, c.X));
            double minY = Math.Min(a.Y, Math.Min(b.Y, c.Y)), maxY = Math.Max(a.Y, Math.Max(b.Y, c.Y));
            double sum = 0;
            int count = 0;
            for (int col = (int)Math.Floor(minX / m_binSize); col <= (int)Math.Floor(maxX / m_binSize); col++)
            {
                for (int row = (int)Math.Floor(minY / m_binSize); row <= (int)Math.Floor(maxY / m_binSize); row++)
                {
                    List<int> bin;
                    if (!m_bins.TryGetValue(Key(col, row), out bin))
                    {
                        continue;
                    }
                    foreach (int i in bin)
                    {
                        if (Inside(a, b, c, m_x[i], m_y[i]))
                        {
                            sum += m_z[i];
                            count++;
                        }
                    }
                }
            }
            if (count == 0)
            {
                return false;
            }
            z = sum / count;
            return true;
        }

        private static double Side(Coordinate p, Coordinate q, double x, double y)
        {
            return (q.X - p.X) * (y - p.Y) - (q.Y - p.Y) * (x - p.X);
        }

        private static bool Inside(Coordinate a, Coordinate b, Coordinate c, double x, double y)
        {
            double d1 = Side(a, b, x, y), d2 = Side(b, c, x, y), d3 = Side(c, a, x, y);
            bool negative = d1 < 0 || d2 < 0 || d3 < 0;
            bool positive = d1 > 0 || d2 > 0 || d3 > 0;
            return !(negative && positive);
        }

        /// <summary>Inverse-distance weighted height at a place from the points of the nearest ring of bins holding any.</summary>
        public double Interpolate(double x, double y)
        {
            int col0 = (int)Math.Floor(x / m_binSize);
            int row0 = (int)Math.Floor(y / m_binSize);
            int maxRing = Math.Max(Math.Max(Math.Abs(col0 - m_minCol), Math.Abs(col0 - m_maxCol)), Math.Max(Math.Abs(row0 - m_minRow), Math.Abs(row0 - m_maxRow)));
            for (int ring = 0; ring <= maxRing; ring++)
            {
                double weights = 0, sum = 0;
                // the ring found first is searched together with the next one, so that a point just
                // beyond the ring's edge, nearer than one in its corner, is not missed
                for (int r = ring; r <= ring + 1; r++)
                {
                    for (int col = col0 - r; col <= col0 + r; col++)
                    {
                        for (int row = row0 - r; row <= row0 + r; row++)
                        {
                            if (Math.Abs(col - col0) != r && Math.Abs(row - row0) != r)
                            {
                                continue;
                            }
                            List<int> bin;
                            if (!m_bins.TryGetValue(Key(col, row), out bin))
                            {
                                continue;
                            }
                            foreach (int i in bin)
                            {
                                double d2 = (m_x[i] - x) * (m_x[i] - x) + (m_y[i] - y) * (m_y[i] - y);
                                if (d2 < 1e-12)
                                {
                                    return m_z[i];
                                }
                                weights += 1 / d2;
                                sum += m_z[i] / d2;
                            }
                        }
                    }
                    if (weights == 0)
                    {
                        break;
                    }
                }
                if (weights > 0)
                {
                    return sum / weights;
                }
            }
            throw new InvalidOperationException("no elevation points");
        }
    }
}
