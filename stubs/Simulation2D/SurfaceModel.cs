// Plain stand-in for the maker's 2D surface flow engine: the model triangles as cells and their shared
// edges as faces, and a plain explicit scheme (diffusive wave with Manning's friction, fluxes limited so
// that no cell runs dry below zero and no level overshoots its neighbour's).
using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;

namespace Flooding2DTools
{
    internal class SurfaceModel
    {
        private const double Gravity = 9.81;
        private const double DryDepth = 1e-6;

        public readonly List<Polygon> Cells = new List<Polygon>();
        public readonly List<int> Ids = new List<int>();
        public double[] Z, Area, Manning, Depth, Inflow;
        private int[] m_faceI, m_faceJ;
        private double[] m_faceLength, m_faceDistance, m_volumeChange;
        private double m_minDistance;

        /// <summary>Builds the faces (edges shared by two triangles) once all cells are added.</summary>
        public void Build()
        {
            int n = Cells.Count;
            Area = new double[n];
            Depth = new double[n];
            Inflow = new double[n];
            m_volumeChange = new double[n];
            var centres = new Coordinate[n];
            var edges = new Dictionary<string, int>();
            var faceI = new List<int>();
            var faceJ = new List<int>();
            var length = new List<double>();
            var distance = new List<double>();
            m_minDistance = double.MaxValue;
            for (int i = 0; i < n; i++)
            {
                Area[i] = Cells[i].Area;
                centres[i] = Cells[i].Centroid.Coordinate;
                Coordinate[] ring = Cells[i].Shell.Coordinates;
                for (int k = 0; k + 1 < ring.Length; k++)
                {
                    string a = Key(ring[k]), b = Key(ring[k + 1]);
                    string edge = string.CompareOrdinal(a, b) < 0 ? a + "|" + b : b + "|" + a;
                    int other;
                    if (edges.TryGetValue(edge, out other))
                    {
                        faceI.Add(other);
                        faceJ.Add(i);
                        length.Add(ring[k].Distance(ring[k + 1]));
                        double d = centres[other].Distance(centres[i]);
                        distance.Add(d);
                        m_minDistance = Math.Min(m_minDistance, d);
                        edges.Remove(edge);
                    }
                    else
                    {
                        edges.Add(edge, i);
                    }
                }
            }
            m_faceI = faceI.ToArray();
            m_faceJ = faceJ.ToArray();
            m_faceLength = length.ToArray();
            m_faceDistance = distance.ToArray();
        }

        private static string Key(Coordinate c)
        {
            return Math.Round(c.X * 1000).ToString("R") + " " + Math.Round(c.Y * 1000).ToString("R");
        }

        public int FaceCount => m_faceI.Length;

        public double Level(int i)
        {
            return Z[i] + Depth[i];
        }

        /// <summary>A stable time step for the present depths (Courant number 0.5 on the gravity wave speed).</summary>
        public double StableStep()
        {
            double maxDepth = 0;
            foreach (double h in Depth)
            {
                maxDepth = Math.Max(maxDepth, h);
            }
            if (maxDepth <= DryDepth || FaceCount == 0)
            {
                return double.MaxValue;
            }
            return 0.5 * m_minDistance / Math.Sqrt(Gravity * maxDepth);
        }

        /// <summary>Advances the depths by dt seconds: inflows, then the flow across the faces.</summary>
        public void Step(double dt)
        {
            int n = Depth.Length;
            for (int i = 0; i < n; i++)
            {
                Depth[i] += Inflow[i] * dt / Area[i];
                m_volumeChange[i] = 0;
            }
            for (int f = 0; f < m_faceI.Length; f++)
            {
                int i = m_faceI[f], j = m_faceJ[f];
                double hi = Level(i), hj = Level(j);
                double difference = hi - hj;
                int from = difference > 0 ? i : j, to = difference > 0 ? j : i;
                double flowDepth = Level(from) - Math.Max(Z[i], Z[j]);
                if (Depth[from] <= DryDepth || flowDepth <= 0 || difference == 0)
                {
                    continue;
                }
                double manning = 0.5 * (Manning[i] + Manning[j]);
                double slope = Math.Abs(difference) / m_faceDistance[f];
                double volume = m_faceLength[f] * Math.Pow(flowDepth, 5.0 / 3.0) / manning * Math.Sqrt(slope) * dt;
                // a cell has at most three faces: a third of its water, a sixth of the level difference
                volume = Math.Min(volume, Depth[from] * Area[from] / 3);
                volume = Math.Min(volume, Math.Abs(difference) * Math.Min(Area[i], Area[j]) / 6);
                m_volumeChange[from] -= volume;
                m_volumeChange[to] += volume;
            }
            for (int i = 0; i < n; i++)
            {
                Depth[i] = Math.Max(0, Depth[i] + m_volumeChange[i] / Area[i]);
            }
        }
    }
}
