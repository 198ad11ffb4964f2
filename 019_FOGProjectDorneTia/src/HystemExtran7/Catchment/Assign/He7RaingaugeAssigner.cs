/*
 * Gives each pipe the ID of the rain gauge nearest to it. Gauges are read once into a list of IDs
 * and points, projected into the pipes' spatial reference so that all distances are measured in
 * one system. Gauges with an empty ID or a missing or empty point are skipped. If no gauge is
 * left, an error is thrown before any edit starts. All pipes are then updated inside one edit
 * operation, which is aborted and the exception rethrown on any failure.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.HystemExtran7.Properties;

namespace FOG.Project.HystemExtran7.Catchment.Assign
{
    /// <summary>
    /// Gives every pipe the ID of the rain gauge nearest to it.
    /// </summary>
    public sealed class He7RaingaugeAssigner
    {
        public He7RaingaugeAssigner(IFogStructure structure)
        {
            Structure = structure;
        }

        public IFogStructure Structure { get; private set; }

        public void Assign()
        {
            IFogElement raingauges = Structure[He7StructureConstants.Raingauge.ELEMENT_NAME];
            IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];

            var gauges = new List<KeyValuePair<string, IPoint>>();
            using (var cursor = FOGCursor.MakeSearchCursor(raingauges.ESRIFeatureClass, null, false))
            {
                foreach (IFeature gauge in cursor.Features)
                {
                    string id = Convert.ToString(raingauges.GetRowValue(gauge, raingauges.Fields.IDFieldName));
                    var point = gauge.ShapeCopy as IPoint;
                    if (!string.IsNullOrEmpty(id) && point != null && !point.IsEmpty)
                    {
                        gauges.Add(new KeyValuePair<string, IPoint>(id, GeometryUtils.CopyAndProject(point, pipes.ESRISpatialReference)));
                    }
                }
            }
            if (gauges.Count == 0)
            {
                throw new NotApplicableDataException(Resources.NO_RAINGAUGES);
            }

            var operation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
            operation.StartEditing();
            try
            {
                using (var cursor = FOGCursor.MakeUpdateCursor(pipes.ESRIFeatureClass, null))
                {
                    foreach (IFeature pipe in cursor.Features)
                    {
                        IGeometry shape = pipe.Shape;
                        if (shape == null || shape.IsEmpty)
                        {
                            // A pipe without a shape keeps its current rain gauge value.
                            continue;
                        }
                        var proximity = (IProximityOperator)shape;
                        string nearest = null;
                        // Starting at double.MaxValue lets the first finite distance win; because
                        // the comparison is strict, a tie keeps the gauge read first. For example,
                        // gauges at distances 5 and 5 give the first one.
                        double nearestDistance = double.MaxValue;
                        foreach (KeyValuePair<string, IPoint> gauge in gauges)
                        {
                            double distance = proximity.ReturnDistance(gauge.Value);
                            if (distance < nearestDistance)
                            {
                                nearestDistance = distance;
                                nearest = gauge.Key;
                            }
                        }
                        pipes.SetRowValue(pipe, He7StructureConstants.Pipes.RAINGAUGE, nearest);
                        // Each pipe is written back through the update cursor before the next one
                        // is read.
                        cursor.UpdateCurrent();
                    }
                }
                operation.StopEditing(Resources.ASSIGNING_RAINGAUGES);
            }
            catch
            {
                operation.AbortEditing();
                throw;
            }
        }
    }
}
