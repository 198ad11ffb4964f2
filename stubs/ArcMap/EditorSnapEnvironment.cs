// Plain stand-in for the ArcMap host: the editor's snap environment (ISnapEnvironment). Its feature snap agents
// move a point onto the nearest vertex or boundary of their feature class's features within the snap tolerance
// (pixels of the map pane or map units), measured in map units.
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ArcMap
{
    public partial class Editor
    {
        private readonly List<ISnapAgent> m_snapAgents = new List<ISnapAgent>();

        public int SnapAgentCount => m_snapAgents.Count;

        public ISnapAgent get_SnapAgent(int index) => m_snapAgents[index];

        public void AddSnapAgent(ISnapAgent snapAgent) => m_snapAgents.Add(snapAgent);

        public void RemoveSnapAgent(int index) => m_snapAgents.RemoveAt(index);

        public double SnapTolerance { get; set; } = 10;

        public esriSnapToleranceUnits SnapToleranceUnits { get; set; } = esriSnapToleranceUnits.esriSnapTolerancePixels;

        /// <summary>Moves the point onto the nearest hit of the agents within the tolerance; false when none is near.</summary>
        public bool SnapPoint(IPoint point)
        {
            double tolerance = SnapTolerance;
            if (SnapToleranceUnits == esriSnapToleranceUnits.esriSnapTolerancePixels)
            {
                var transformation = Display.DisplayTransformation;
                tolerance *= Math.Abs(transformation.ToMapPoint(1, 0).X - transformation.ToMapPoint(0, 0).X);
            }
            IPoint best = null;
            double bestDistance = tolerance;
            // This stub takes the nearest hit over all feature snap agents and skips other kinds
            // of agent. ArcMap instead asks each agent to snap in list order, and the first agent
            // that snaps wins.
            foreach (IFeatureSnapAgent agent in m_snapAgents.FindAll(a => a is IFeatureSnapAgent && ((IFeatureSnapAgent)a).FeatureClass != null))
            {
                IPoint local = Copy(point, ((IGeoDataset)agent.FeatureClass).SpatialReference);
                // the tolerance and the distances are in map units, the search area in the layer's
                IEnvelope area = point.Envelope;
                area.Expand(tolerance, tolerance, false);
                area.Project(local.SpatialReference);
                IFeatureCursor cursor = agent.FeatureClass.Search(new SpatialFilterClass { Geometry = area, SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects }, false);
                for (IFeature feature = cursor.NextFeature(); feature != null; feature = cursor.NextFeature())
                {
                    foreach (IPoint hit in Hits(feature.Shape, local, agent.HitType))
                    {
                        IPoint mapHit = Copy(hit, point.SpatialReference);
                        double distance = ((IProximityOperator)point).ReturnDistance(mapHit);
                        if (distance <= bestDistance)
                        {
                            bestDistance = distance;
                            best = mapHit;
                        }
                    }
                }
            }
            if (best == null)
            {
                return false;
            }
            point.PutCoords(best.X, best.Y);
            return true;
        }

        private static IEnumerable<IPoint> Hits(IGeometry shape, IPoint point, esriGeometryHitPartType hitType)
        {
            if (shape == null || shape.IsEmpty)
            {
                yield break;
            }
            if ((hitType & esriGeometryHitPartType.esriGeometryPartVertex) != 0)
            {
                if (shape is IPoint vertex)
                {
                    yield return vertex;
                }
                else if (shape is IPointCollection vertices)
                {
                    for (int i = 0; i < vertices.PointCount; i++)
                    {
                        yield return vertices.get_Point(i);
                    }
                }
            }
            if ((hitType & esriGeometryHitPartType.esriGeometryPartBoundary) != 0)
            {
                yield return ((IProximityOperator)shape).ReturnNearestPoint(point, esriSegmentExtension.esriNoExtension);
            }
        }

        private static IPoint Copy(IPoint point, ISpatialReference reference)
        {
            IPoint copy = new PointClass { X = point.X, Y = point.Y, SpatialReference = point.SpatialReference };
            if (reference != null && point.SpatialReference != null)
            {
                copy.Project(reference);
            }
            return copy;
        }
    }
}
