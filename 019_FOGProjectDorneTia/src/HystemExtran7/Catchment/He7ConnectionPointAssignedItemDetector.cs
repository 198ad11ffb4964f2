/*
 * Finds what the assigned connections link to a selection geometry and flashes it on the map. It
 * collects the IDs of connection points and of their parent features that meet the selection.
 * Then, for each area dataset named by the assigned rows, it collects the IDs of that dataset's
 * areas meeting the selection. A selected area adds its connection point's ID under the parent
 * element, and a selected point adds its area's ID under the area element. The matching features
 * are read per element, flashed one after another and kept in ConnectedFeatures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Catchment;

namespace FOG.Project.HystemExtran7.Catchment
{
    /// <summary>
    /// The detector of the flash connected objects tool: the objects at the other end of the
    /// connections of the areas and of the connection points (pipes) in the selection are
    /// flashed on the map.
    /// </summary>
    public sealed class He7ConnectionPointAssignedItemDetector : ConnectionPointAssignedItemDetector
    {
        /// <summary>
        /// Passed as the interval argument of FlashGeometry for every flashed feature.
        /// </summary>
        private const int FLASH_INTERVAL = 300;

        public He7ConnectionPointAssignedItemDetector(IFogExtension extension)
            : base(extension)
        {
            // Starts empty so that ConnectedFeatures is never null before the first Detect.
            ConnectedFeatures = new List<IFeature>();
        }

        /// <summary>
        /// The objects the last detection found connected to the selection, as they were flashed:
        /// the pipes of the selected areas and the areas of the selected connection points.
        /// </summary>
        public IList<IFeature> ConnectedFeatures { get; private set; }

        public override void Detect(IGeometry selection)
        {
            var engine = (HeCoreCatchmentEngine)Structure.Catchment;
            // Only assigned rows count, so unassigned connections are never flashed.
            List<HeConnectionVisualizationRow> connections = engine.AssignmentVisualizationDataset.GetConnectionTableRows(null)
                .OfType<HeConnectionVisualizationRow>().Where(row => row.Assigned).ToList();

            // a connection point carries the ID of its pipe: a click on either selects it
            HashSet<string> selectedPoints = IdsMeeting(Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME], selection);
            selectedPoints.UnionWith(IdsMeeting(Structure[engine.ConnectionPointParent], selection));

            var connected = new Dictionary<IFogElement, HashSet<string>>();
            // Each area dataset is queried against the selection once, however many connections
            // name it.
            foreach (string datasetName in connections.Select(row => row.AreaDatasetName).Distinct())
            {
                IFogElement areas = Structure.GetElementByDatabaseName(datasetName);
                // Dataset names that resolve to nothing, or to an element that is not a feature
                // class, are skipped together with their connections.
                if (areas == null || !areas.IsFeatureClass)
                {
                    continue;
                }
                HashSet<string> selectedAreas = IdsMeeting(areas, selection);
                foreach (HeConnectionVisualizationRow row in connections.Where(row => row.AreaDatasetName == datasetName))
                {
                    if (selectedAreas.Contains(row.CatchmentID))
                    {
                        // Stored under the parent element, not the connection point element, so
                        // the parent feature with this ID is the one that flashes.
                        Add(connected, Structure[engine.ConnectionPointParent], row.ConnectionPointID);
                    }
                    if (selectedPoints.Contains(row.ConnectionPointID))
                    {
                        Add(connected, areas, row.CatchmentID);
                    }
                }
            }

            // Example: a selected area A1 connected to P7 puts P7 under the parent element. A
            // selected point P7 linked to area A2 of dataset D puts A2 under D's element. Both
            // features are then read and flashed.
            List<IFeature> features = connected.SelectMany(pair => Features(pair.Key, pair.Value)).ToList();
            foreach (IFeature feature in features)
            {
                // Each shape is projected into the map's spatial reference first so it flashes in
                // place.
                Context.DefaultMapContext.FlashGeometry(GeometryUtils.CopyAndProject(feature.Shape, Context.DefaultMapContext.Map.SpatialReference), FLASH_INTERVAL);
            }
            // Replaced only after all flashes; it becomes an empty list when nothing matched.
            ConnectedFeatures = features;
        }

        private static HashSet<string> IdsMeeting(IFogElement element, IGeometry selection)
        {
            var ids = new HashSet<string>();
            // The selection is projected into the element's spatial reference before the spatial
            // filter is built from it.
            IGeometry geometry = GeometryUtils.CopyAndProject(selection, element.ESRISpatialReference);
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, GdbUtils.CreateSpatialFilter(geometry, element.ESRIFeatureClass), true))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    ids.Add(Convert.ToString(element.GetRowValue(feature, element.Fields.IDFieldName)));
                }
            }
            return ids;
        }

        private static void Add(Dictionary<IFogElement, HashSet<string>> connected, IFogElement element, string id)
        {
            HashSet<string> ids;
            if (!connected.TryGetValue(element, out ids))
            {
                // The ID set is created the first time an element receives an ID; repeated IDs
                // collapse in the set.
                connected[element] = ids = new HashSet<string>();
            }
            ids.Add(id);
        }

        private static IEnumerable<IFeature> Features(IFogElement element, HashSet<string> ids)
        {
            var features = new List<IFeature>();
            // The whole feature class is scanned and matched by ID in memory rather than by a
            // query.
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, null, false))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    if (ids.Contains(Convert.ToString(element.GetRowValue(feature, element.Fields.IDFieldName))))
                    {
                        features.Add(feature);
                    }
                }
            }
            return features;
        }
    }
}
