/*
 * Keeps the connection line element in step with the foreign keys of source features. For a source
 * element, the line types come from the plug-in factories, each pairing the source with a target
 * element and one foreign key field. A rebuild first deletes the lines stored from the source
 * dataset to the target dataset. It then reads all target shapes by ID and inserts one straight
 * line for each source feature and key whose target exists, drawn between representative points of
 * both shapes. A single source can be rebuilt the same way, with the lines under its old ID
 * deleted too. RefreshConnectionLayer redraws the layer afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.HystemExtran7.ConnectionLines
{
    /// <summary>
    /// Draws the connection lines of the project: one straight line from each source feature to
    /// each target feature it names, stored in the connection line element with both IDs and
    /// both dataset names. Runs inside the caller's edit session.
    /// </summary>
    public class He7ConnectionLineBuilder
    {
        /// <summary>
        /// The structure in which every element is looked up, fixed at construction.
        /// </summary>
        private readonly IFogStructure m_structure;

        public He7ConnectionLineBuilder(IFogStructure structure)
        {
            m_structure = structure;
        }

        private IFogElement LineElement
        {
            // Looked up on each access rather than cached.
            get { return m_structure[He7StructureConstants.ConnectionLines.ELEMENT_NAME]; }
        }

        /// <summary>
        /// Rebuilds the lines of every connection line type the plug-ins declare for this source
        /// element.
        /// </summary>
        public void BuildForEntireSourceElement(IFogElement sourceElement)
        {
            foreach (He7ConnectionLineType lineType in GetLineTypes(sourceElement))
            {
                // Null IDs delete every line between the two datasets, and the null filter then
                // recreates lines for every source feature.
                DeleteLines(lineType, null);
                IQueryFilter filter = null;
                CreateLines(lineType, filter);
            }
        }

        /// <summary>
        /// Rebuilds the lines of one source feature; the lines stored under its old ID go too.
        /// </summary>
        public void UpdateConnectingLineForSingleSource(He7ConnectionLineType lineType, string sourceId, string oldSourceId)
        {
            var ids = new List<string> { sourceId };
            // Lines of a source whose ID changed are stored under the old ID, so they are deleted
            // as well; an empty or unchanged old ID adds nothing.
            if (!string.IsNullOrEmpty(oldSourceId) && oldSourceId != sourceId)
            {
                ids.Add(oldSourceId);
            }
            DeleteLines(lineType, ids);

            IFogElement source = lineType.SourceElement;
            // Only the feature with the new ID gets lines again; nothing is recreated under the
            // old ID.
            IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty,
                FogQueryConstructor.FieldEquals(source, source.Fields.IDFieldName, sourceId));
            CreateLines(lineType, filter);
        }

        /// <summary>
        /// Redraws the connection line layer when it is in the map.
        /// </summary>
        public void RefreshConnectionLayer(ApplicationContext context)
        {
            IFeatureLayer layer = LineElement.ESRIFeatureLayer;
            if (layer != null)
            {
                context.DefaultMapContext.Refresh((ILayer)layer);
            }
        }

        private IEnumerable<He7ConnectionLineType> GetLineTypes(IFogElement sourceElement)
        {
            var provider = m_structure.Extension.ConfigurationManager as IFogPluginFactoriesProvider;
            var pluginFactories = provider == null ? null : provider.PluginFactories as FOG.Project.ProjectManagement.FogPluginFactories;
            // With no provider, or a factory set of another type, there are no line types, and
            // BuildForEntireSourceElement does nothing.
            if (pluginFactories == null)
            {
                return Enumerable.Empty<He7ConnectionLineType>();
            }
            // Item1 is matched against the source's internal name, Item2 names the target element
            // and Item3 the foreign key field. Example: a tuple (X, Y, K) for source X gives one
            // line type from X to Y that reads field K.
            return pluginFactories.GetConnectionLineTypes()
                           .Where(type => type.Item1 == sourceElement.InternalName)
                           .Select(type => new He7ConnectionLineType
                                           {
                                               SourceElement = sourceElement,
                                               TargetElement = m_structure[type.Item2],
                                               SourceForeignKeys = { type.Item3 }
                                           })
                           .ToList();
        }

        /// <summary>
        /// Deletes the lines from the source to the target dataset; with IDs given only those of
        /// these source features.
        /// </summary>
        private void DeleteLines(He7ConnectionLineType lineType, IEnumerable<string> sourceIds)
        {
            IFogElement lines = LineElement;
            // Lines are picked by both dataset names, so lines of other source and target pairs
            // survive.
            string where = FogQueryConstructor.FieldEquals(lines, He7StructureConstants.ConnectionLines.FROM_DATASET_NAME, lineType.SourceElement.DBName)
                           + " AND " +
                           FogQueryConstructor.FieldEquals(lines, He7StructureConstants.ConnectionLines.TO_DATASET_NAME, lineType.TargetElement.DBName);
            HashSet<string> ids = sourceIds == null ? null : new HashSet<string>(sourceIds);
            using (var cursor = FOGCursor.MakeUpdateCursor(lines.ESRITable, GdbUtils.CreateQueryFilter(string.Empty, where)))
            {
                foreach (IRow row in cursor.Rows)
                {
                    // The source ID filter is applied in memory on FROM_ID.
                    if (ids == null || ids.Contains(lines.GetRowValue<string>(row, He7StructureConstants.ConnectionLines.FROM_ID)))
                    {
                        cursor.DeleteCurrent();
                    }
                }
            }
        }

        private void CreateLines(He7ConnectionLineType lineType, IQueryFilter sourceFilter)
        {
            IFogElement source = lineType.SourceElement;
            IFogElement target = lineType.TargetElement;
            IFogElement lines = LineElement;
            // All target shapes are read once per line type, not once per source feature.
            Dictionary<string, IGeometry> targets = ReadTargetShapes(target);

            using (var sourceCursor = FOGCursor.MakeSearchCursor(source.ESRIFeatureClass, sourceFilter, false))
            using (var insertCursor = FOGCursor.MakeInsertCursor(lines.ESRIFeatureClass))
            {
                foreach (IFeature sourceFeature in sourceCursor.Features)
                {
                    string sourceId = Convert.ToString(source.GetRowValue(sourceFeature, source.Fields.IDFieldName));
                    foreach (string foreignKey in lineType.SourceForeignKeys)
                    {
                        string targetId = Convert.ToString(source.GetRowValue(sourceFeature, foreignKey));
                        IGeometry targetShape;
                        // An empty key, or one with no stored target shape, gives no line, and the
                        // old line is already gone by now.
                        if (string.IsNullOrEmpty(targetId) || !targets.TryGetValue(targetId, out targetShape))
                        {
                            continue;
                        }
                        // Each line stores both IDs and both dataset names, which is what
                        // DeleteLines selects by later.
                        IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(lines.ESRIFeatureClass);
                        buffer.Shape = CreateLine(sourceFeature.Shape, targetShape, lines.ESRISpatialReference);
                        lines.SetRowValue(buffer, He7StructureConstants.ConnectionLines.FROM_ID, sourceId);
                        lines.SetRowValue(buffer, He7StructureConstants.ConnectionLines.TO_ID, targetId);
                        lines.SetRowValue(buffer, He7StructureConstants.ConnectionLines.FROM_DATASET_NAME, source.DBName);
                        lines.SetRowValue(buffer, He7StructureConstants.ConnectionLines.TO_DATASET_NAME, target.DBName);
                        insertCursor.InsertFeature(buffer);
                    }
                }
            }
        }

        private static Dictionary<string, IGeometry> ReadTargetShapes(IFogElement target)
        {
            var shapes = new Dictionary<string, IGeometry>();
            using (var cursor = FOGCursor.MakeSearchCursor(target.ESRIFeatureClass, null, false))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    string id = Convert.ToString(target.GetRowValue(feature, target.Fields.IDFieldName));
                    if (!string.IsNullOrEmpty(id) && feature.Shape != null && !feature.Shape.IsEmpty)
                    {
                        // Targets with an empty ID or an empty shape are left out; for a duplicate
                        // ID the feature read last wins.
                        shapes[id] = feature.ShapeCopy;
                    }
                }
            }
            return shapes;
        }

        /// <summary>
        /// A straight line between the representative points of both shapes, in the line
        /// element's spatial reference.
        /// </summary>
        private static IPolyline CreateLine(IGeometry from, IGeometry to, ISpatialReference spatialReference)
        {
            // Both ends are projected into the line element's reference before the line takes
            // them.
            IPoint fromPoint = RepresentativePoint(from, spatialReference);
            IPoint toPoint = RepresentativePoint(to, spatialReference);
            IPolyline line = new PolylineClass();
            line.SpatialReference = spatialReference;
            line.FromPoint = fromPoint;
            line.ToPoint = toPoint;
            return line;
        }

        private static IPoint RepresentativePoint(IGeometry shape, ISpatialReference spatialReference)
        {
            IGeometry projected = GeometryUtils.CopyAndProject(shape, spatialReference);
            var point = projected as IPoint;
            if (point != null)
            {
                return point;
            }
            var area = projected as IArea;
            if (area != null)
            {
                // Area geometries such as polygons use their label point.
                return area.LabelPoint;
            }
            // Any other shape is treated as a curve and its start point is used; a shape that is
            // none of these fails this cast.
            return ((ICurve)projected).FromPoint;
        }
    }
}
