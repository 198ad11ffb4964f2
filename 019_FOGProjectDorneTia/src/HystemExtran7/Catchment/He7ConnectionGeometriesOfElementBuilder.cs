/*
 * Reads the shapes of one area element, either all of its features or only the layer's selection,
 * and optionally narrows them to a given set of IDs. It also reads the shapes of all connection
 * points, keyed by ID. It then opens an editing session over the connection rows whose area
 * dataset is this element's. For each row it rebuilds the geometry from its point and area through
 * the catchment engine and flags the row changed. It saves once at the end; rows whose area was
 * not read keep their old geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.Catchment.Connection;

namespace FOG.Project.HystemExtran7.Catchment
{
    /// <summary>
    /// Builds the geometries of the connections of the areas of one element (the selected ones,
    /// if asked): a line from the area to its connection point.
    /// </summary>
    public sealed class He7ConnectionGeometriesOfElementBuilder : IHeAssignmentVisualizationBuilder
    {
        public IFogProgressBar ProgressBar { get; set; }

        public IFogStructure Structure { get; set; }

        public HeItemsForConnectionLineVisualization Areas { get; set; }

        public void Build()
        {
            var engine = (HeCoreCatchmentEngine)Structure.Catchment;
            IFogElement areaElement = Areas.Element;
            Dictionary<string, IGeometry> areas = ReadShapes(areaElement, Areas.UseSelectedItemsOnly);
            if (Areas.Ids != null)
            {
                // Areas outside the ID list are removed so their connections are skipped below.
                // The keys are copied with ToList first so the dictionary is not changed while its
                // keys are being enumerated.
                var ids = new HashSet<string>(Areas.Ids);
                foreach (string id in areas.Keys.Where(id => !ids.Contains(id)).ToList())
                {
                    areas.Remove(id);
                }
            }
            Dictionary<string, IGeometry> points = ReadShapes(Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME], false);

            IFogElement connectionElement = Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            IFogConnectionRowEditingSession session = engine.ConnectionRowDataset.EditConnections(
                FogQueryConstructor.FieldEquals(connectionElement, HeStructureConstants.ConnectionTable.AREA_DATASET_NAME, areaElement.DBName));
            if (ProgressBar != null)
            {
                ProgressBar.Initialize(null, session.Connections.Count);
            }
            foreach (HeConnectionVisualizationRow connection in session.Connections.OfType<HeConnectionVisualizationRow>())
            {
                if (ProgressBar != null)
                {
                    ProgressBar.Step();
                }
                // A row without an area ID keeps its old geometry, and so does one whose area was
                // filtered out, had no shape or had an empty ID.
                IGeometry area;
                if (string.IsNullOrEmpty(connection.CatchmentID) || !areas.TryGetValue(connection.CatchmentID, out area))
                {
                    continue;
                }
                IGeometry point;
                // A missing point ID looks up the empty key, which ReadShapes never stores, so
                // point stays null and CreateConnectionGeometry receives null for it.
                points.TryGetValue(connection.ConnectionPointID ?? string.Empty, out point);
                connection.Geometry = engine.CreateConnectionGeometry(point, area);
                connection.SetChanged();
            }
            // Saved once after the loop, so all rebuilt geometries are written together.
            session.SaveChanges();
        }

        private static Dictionary<string, IGeometry> ReadShapes(IFogElement element, bool selectedOnly)
        {
            var shapes = new Dictionary<string, IGeometry>();
            using (FOGCursor cursor = selectedOnly
                                          ? FOGCursor.MakeSearchCursor(element.ESRIFeatureLayer, null, true, CursorOptions.OnlySelection)
                                          : FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, null, true))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    string id = Convert.ToString(element.GetRowValue(feature, element.Fields.IDFieldName));
                    // Features with an empty ID or an empty shape are dropped; for a duplicate ID
                    // the first feature read is kept.
                    if (!string.IsNullOrEmpty(id) && !GeometryUtils.IsNullOrEmpty(feature.Shape) && !shapes.ContainsKey(id))
                    {
                        shapes[id] = feature.ShapeCopy;
                    }
                }
            }
            return shapes;
        }
    }
}
