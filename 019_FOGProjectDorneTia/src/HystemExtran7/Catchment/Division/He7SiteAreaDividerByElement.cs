/*
 * Divides site-area features along the borders of a set of division polygons. The polygons are
 * read once, in the division element's own spatial reference, and each site-area element projects
 * copies into its own reference. For each element, a read pass collects the features to divide and
 * the IDs it has seen. A write pass then stores the largest part in the original feature and
 * inserts every other part as a new feature with copied values and a new ID. DivideAreas runs all
 * elements in one workspace edit operation and resets UpdatedElements and the overlap flag on
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.HystemExtran7.Catchment.Division
{
    /// <summary>
    /// Divides site areas along the borders of the division polygons: a site area lying across a
    /// border becomes one feature per side. The largest part keeps the feature and its ID, the
    /// others are new features with the same values and the ID followed by a number.
    /// </summary>
    public class He7SiteAreaDividerByElement
    {
        /// <summary>
        /// DivideAreas clears this list at its start and then fills it, so it reports only the last
        /// run; UpdatedElements hands out this same list.
        /// </summary>
        private readonly List<IFogElement> m_updatedElements = new List<IFogElement>();

        public IFogStructure Structure { get; set; }

        public IFogProgressBar ProgressBar { get; set; }

        public He7SiteAreaDividerByElementParameters Parameters { get; set; }

        /// <summary>
        /// The name of the edit operation.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// When set, only the site areas meeting this extent are divided.
        /// </summary>
        public IEnvelope DomainExtent { get; set; }

        /// <summary>
        /// True when two of the dividing polygons overlap; the division is done all the same.
        /// </summary>
        public bool IsDividedByOverlappingDevisionElements { get; private set; }

        /// <summary>
        /// The site area elements at least one feature of which was divided.
        /// </summary>
        public IEnumerable<IFogElement> UpdatedElements
        {
            get { return m_updatedElements; }
        }

        public void DivideAreas()
        {
            // Validation runs first, before the results of the previous run are cleared.
            Parameters.Validate();
            m_updatedElements.Clear();
            // A dummy progress bar stands in when none is set, so the loop can call Initialize and
            // Step without null checks.
            IFogProgressBar progressBar = ProgressBar ?? new FOG.Common.ProgressBars.DummyProgressBar();

            List<IPolygon> dividers = ReadDividers();
            // The flag is set before the early return, so a run with no dividers leaves it false.
            IsDividedByOverlappingDevisionElements = AnyOverlap(dividers);
            // With no divider nothing is opened for editing, and UpdatedElements stays empty.
            if (dividers.Count == 0)
            {
                return;
            }

            // One operation covers all elements, so a failure in any element also rolls back the
            // divisions already made in earlier ones.
            var operation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
            operation.StartEditing();
            try
            {
                progressBar.Initialize(Caption, Parameters.SiteAreaElements.Count);
                foreach (IFogElement element in Parameters.SiteAreaElements)
                {
                    if (DivideElement(element, dividers))
                    {
                        m_updatedElements.Add(element);
                    }
                    progressBar.Step();
                }
                operation.StopEditing(Caption);
            }
            catch
            {
                // Any exception aborts the whole operation and is then rethrown unchanged.
                operation.AbortEditing();
                throw;
            }
        }

        /// <summary>
        /// When only selected division areas are wanted but the element has no feature layer, the
        /// selection is ignored and every feature is read. Features with an empty shape or a
        /// non-polygon shape are skipped.
        /// </summary>
        private List<IPolygon> ReadDividers()
        {
            IFogElement division = Parameters.DivisionElement;
            HashSet<int> selected = null;
            if (Parameters.UseSelectedDevisionAreasOnly && division.ESRIFeatureLayer != null)
            {
                selected = new HashSet<int>(division.ESRIFeatureLayer.GetSelectedOids());
            }
            var dividers = new List<IPolygon>();
            using (var cursor = FOGCursor.MakeSearchCursor(division.ESRIFeatureClass, null, false))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    // An empty selection gives an empty set, so no divider is read and DivideAreas
                    // returns early.
                    if (selected != null && !selected.Contains(feature.OID))
                    {
                        continue;
                    }
                    var polygon = feature.ShapeCopy as IPolygon;
                    if (polygon != null && !polygon.IsEmpty)
                    {
                        dividers.Add(polygon);
                    }
                }
            }
            return dividers;
        }

        /// <summary>
        /// Each pair is tested once because j starts after i, so 4 dividers need 6 intersections.
        /// Polygons that only touch along an edge share no area and do not count as overlapping.
        /// </summary>
        private static bool AnyOverlap(IList<IPolygon> polygons)
        {
            for (int i = 0; i < polygons.Count; i++)
            {
                for (int j = i + 1; j < polygons.Count; j++)
                {
                    IGeometry common = ((ITopologicalOperator)polygons[i]).Intersect(polygons[j], esriGeometryDimension.esriGeometry2Dimension);
                    if (common != null && !common.IsEmpty && ((IArea)common).Area > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns whether a feature of the element was divided.
        /// </summary>
        private bool DivideElement(IFogElement element, IList<IPolygon> dividers)
        {
            IFeatureClass featureClass = element.ESRIFeatureClass;
            // The dividers are projected once per element rather than once per feature.
            List<IPolygon> localDividers = dividers.Select(divider => GeometryUtils.CopyAndProject(divider, element.ESRISpatialReference)).ToList();
            string idField = element.Fields.IDFieldName;
            var usedIds = new HashSet<string>();
            var divisions = new List<KeyValuePair<int, List<IPolygon>>>();

            // Nothing is written while this cursor is open, so features inserted by the division
            // are never read and divided again in this pass.
            using (var cursor = FOGCursor.MakeSearchCursor(featureClass, CreateDomainFilter(element), false))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    // The ID is recorded before the shape check, so features with an empty shape
                    // still reserve their IDs.
                    usedIds.Add(Convert.ToString(element.GetRowValue(feature, idField)));
                    var shape = feature.ShapeCopy as IPolygon;
                    if (shape == null || shape.IsEmpty)
                    {
                        continue;
                    }
                    List<IPolygon> parts = Divide(shape, localDividers);
                    // A single part means the shape stayed whole after small parts were merged,
                    // and no parts means no divider shares area with it; in both cases the feature
                    // is left as it is.
                    if (parts.Count > 1)
                    {
                        divisions.Add(new KeyValuePair<int, List<IPolygon>>(feature.OID, parts));
                    }
                }
            }

            foreach (KeyValuePair<int, List<IPolygon>> division in divisions)
            {
                IFeature feature = featureClass.GetFeature(division.Key);
                string id = Convert.ToString(element.GetRowValue(feature, idField));
                // Parts with areas 120, 300 and 80 are ordered 300, 120, 80: the original feature
                // keeps the 300 part, and the 120 and 80 parts become new features.
                List<IPolygon> parts = division.Value.OrderByDescending(part => ((IArea)part).Area).ToList();
                feature.Shape = parts[0];
                feature.Store();

                // The counter runs across all parts of the feature and skips IDs already in use.
                // For ID "A" when "A_1" exists, the new parts get "A_2" and then "A_3".
                int number = 1;
                using (var insertCursor = FOGCursor.MakeInsertCursor(featureClass))
                {
                    foreach (IPolygon part in parts.Skip(1))
                    {
                        string newId;
                        do
                        {
                            newId = string.Format("{0}_{1}", id, number++);
                        }
                        while (usedIds.Contains(newId));
                        // Reserving the new ID stops later features of this element from taking
                        // it.
                        usedIds.Add(newId);

                        IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(featureClass);
                        // CopyValues leaves out the geometry, so the shape is set from the part on
                        // the next line.
                        CopyValues(feature, buffer);
                        buffer.Shape = part;
                        // The ID is set after the copy, so it replaces the original ID that was
                        // copied.
                        element.SetRowValue(buffer, idField, newId);
                        insertCursor.InsertFeature(buffer);
                    }
                }
            }
            return divisions.Count > 0;
        }

        /// <summary>
        /// Returns null when no domain extent is set. Otherwise the extent is projected into the
        /// element's spatial reference before it becomes the spatial filter.
        /// </summary>
        private IQueryFilter CreateDomainFilter(IFogElement element)
        {
            if (DomainExtent == null)
            {
                return null;
            }
            IEnvelope extent = GeometryUtils.CopyAndProject(DomainExtent, element.ESRISpatialReference);
            return GdbUtils.CreateSpatialFilter(extent, element.ESRIFeatureClass);
        }

        /// <summary>
        /// The parts of the shape inside each divider and the part outside all of them; parts
        /// below the minimal area join the largest part.
        /// </summary>
        private List<IPolygon> Divide(IPolygon shape, IList<IPolygon> dividers)
        {
            // Each divider sharing area with the shape adds its intersection with the whole shape,
            // and rest loses that divider. A shape of 100 with one divider covering 60 gives the
            // parts 60 and 40.
            var parts = new List<IPolygon>();
            IPolygon rest = shape;
            foreach (IPolygon divider in dividers)
            {
                if (((IRelationalOperator)divider).Disjoint(shape))
                {
                    continue;
                }
                var inside = ((ITopologicalOperator)shape).Intersect(divider, esriGeometryDimension.esriGeometry2Dimension) as IPolygon;
                if (inside != null && !inside.IsEmpty && ((IArea)inside).Area > 0)
                {
                    parts.Add(inside);
                    rest = (IPolygon)((ITopologicalOperator)rest).Difference(divider);
                }
            }
            // When no divider shares area with the shape, the empty list is returned and the rest
            // is not added.
            if (parts.Count == 0)
            {
                return parts;
            }
            if (rest != null && !rest.IsEmpty && ((IArea)rest).Area > 0)
            {
                parts.Add(rest);
            }

            // With a minimal area of 10, the parts 60, 35 and 5 give large = [60, 35]. The 5 part
            // is then unioned into the 60 part, and the result is [65, 35].
            List<IPolygon> large = parts.Where(part => ((IArea)part).Area >= Parameters.MinimalArea).ToList();
            if (large.Count == 0)
            {
                // When every part is below the minimum, the undivided shape is returned as one
                // part, so the caller leaves the feature unchanged.
                return new List<IPolygon> { shape };
            }
            IPolygon largest = large.OrderByDescending(part => ((IArea)part).Area).First();
            foreach (IPolygon small in parts.Except(large))
            {
                // The slot is looked up again on each pass because it always holds the latest
                // union result, which becomes the new largest.
                int index = large.IndexOf(largest);
                largest = (IPolygon)((ITopologicalOperator)largest).Union(small);
                large[index] = largest;
            }
            return large;
        }

        /// <summary>
        /// Values are copied by field index; this works because DivideElement creates the buffer
        /// from the same feature class as the source. The OID field, the geometry field and
        /// non-editable fields are skipped.
        /// </summary>
        private static void CopyValues(IFeature source, IFeatureBuffer target)
        {
            IFields fields = source.Fields;
            for (int i = 0; i < fields.FieldCount; i++)
            {
                IField field = fields.get_Field(i);
                if (field.Editable && field.Type != esriFieldType.esriFieldTypeOID && field.Type != esriFieldType.esriFieldTypeGeometry)
                {
                    target.set_Value(i, source.get_Value(i));
                }
            }
        }
    }
}
