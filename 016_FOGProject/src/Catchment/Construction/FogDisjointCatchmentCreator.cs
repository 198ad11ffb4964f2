/*
 * Creates new catchments from a drawn polygon so that they do not overlap existing features of the
 * selected area type. The polygon is first cut by every intersecting feature of that type, and the
 * points where it meets each feature are recorded in a ClipCatchmentContext. Whatever remains is
 * split into single parts, and each part is created through SimpleCreator. Each part's vertices
 * are then added to boundary features of every area type via the densifier. Validate must pass
 * before any of this runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction
{
    public class FogDisjointCatchmentCreator : IFogDisjointCatchmentCreator
    {
        /// <summary>
        /// Context that holds data about catchment clipping operation
        /// </summary>
        protected class ClipCatchmentContext
        {
            // dictionary with element as a key that has a dictionary of clipped catchments - ie feature id as a key
            // and multipoint as a value

            private readonly Dictionary<IFogElement, ClipInfo> m_clipData =
                new Dictionary<IFogElement, ClipInfo>();

            /// <summary>
            /// Creates the per-element entry on first use. A second call with the same element and
            /// OID replaces the earlier points.
            /// </summary>
            public void AddElementData(IFogElement element, int featureOid, IGeometry point)
            {
                ClipInfo elementData;
                if (!m_clipData.TryGetValue(element, out elementData))
                {
                    m_clipData[element] = elementData = new ClipInfo(element);
                }

                elementData[featureOid] = point;
            }

            /// <summary>
            /// Lazy iterator: nothing runs until it is enumerated, and an element that was never
            /// added yields an empty sequence rather than null.
            /// </summary>
            public IEnumerable<KeyValuePair<int, IGeometry>> GetAffectedFeatureIdAndGeometryPairs(IFogElement element)
            {
                ClipInfo clipData;
                if (m_clipData.TryGetValue(element, out clipData))
                {
                    foreach (KeyValuePair<int, IGeometry> pair in clipData)
                    {
                        yield return pair;
                    }
                }
            }

            /// <summary>
            /// Returns null both when the element has no entry and when the OID was not recorded
            /// for it.
            /// </summary>
            public IGeometry GetAffectedFeatureGeometry(IFogElement element, int oid)
            {
                ClipInfo clipData;
                return m_clipData.TryGetValue(element, out clipData) ? clipData[oid] : null;
            }

            /// <summary>
            /// Holds point geometries keyed by feature OID for one element. The indexer's getter
            /// returns null for unknown OIDs instead of throwing.
            /// </summary>
            private sealed class ClipInfo : IEnumerable<KeyValuePair<int, IGeometry>>
            {
                private readonly Dictionary<int, IGeometry> m_intersectedBoundaryFeaturePoints =
                    new Dictionary<int, IGeometry>();

                public ClipInfo(IFogElement fogElement)
                {
                    Element = fogElement;
                }

                public IFogElement Element { get; private set; }

                public IGeometry this[int oid]
                {
                    get
                    {
                        IGeometry value;
                        m_intersectedBoundaryFeaturePoints.TryGetValue(oid, out value);
                        return value;
                    }
                    set { m_intersectedBoundaryFeaturePoints[oid] = value; }
                }

                public IEnumerator<KeyValuePair<int, IGeometry>> GetEnumerator()
                {
                    return m_intersectedBoundaryFeaturePoints.GetEnumerator();
                }

                System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
                {
                    return GetEnumerator();
                }
            }
        }

        public const string CATCHMENT_TYPE_FOG_FIELD_NAME = "CatchmentType";

        public IFogStructure Structure { get; set; }
        public IFogCatchmentCreator SimpleCreator { get; set; }
        public IFogCatchmentShapeDensifier CatchmentShapeDensifier { get; set; }
        public bool AutoAssignCatchmentsAfterCreating { get; set; }
        public double AutoAssignmentDistance { get; set; }
        public double AutoAssignDistance { get; set; }

        protected virtual void Validate()
        {
            if (Structure == null)
            {
                throw new InvalidOperationException("Structure is not specified");
            }

            if (SimpleCreator == null)
            {
                throw new InvalidOperationException("SimpleCreator is not specified");
            }

            if (CatchmentShapeDensifier == null)
            {
                throw new InvalidOperationException("CatchmentShapeDensifier is not specified");
            }
        }

        public virtual void CreateDisjointCatchment(IGeometry geometry)
        {
            // Validate runs outside the try, so a missing collaborator surfaces as an
            // InvalidOperationException, while a null geometry is silently ignored.
            Validate();
            if (geometry == null)
            {
                return;
            }
            try
            {
                CreateDisjointCatchmentUnsafe(geometry);
            }
            catch (Exception e)
            {
                // Any failure during clipping or creation is rethrown as FogCatchmentException,
                // with the cause kept as the inner exception.
                throw new FogCatchmentException(Resources.CANT_CREATE_CATCHMENT, e);
            }
        }

        protected void CreateDisjointCatchmentUnsafe(IGeometry geometry)
        {
            var clipContext = new ClipCatchmentContext();
            IFogConnectableAreaTypesCollection areaTypes = Structure.RunoffAreaTypes;
            // The explicitly selected type wins; otherwise the first type of the selected group is
            // used for clipping.
            IFogRunoffSourceAreaType areaType = areaTypes.SelectedItem ?? areaTypes.FirstOrDefaultItemInSelectedGroup;
            geometry = ClipPolygonByExistingInternal(
                areaType,
                geometry as IPolygon,
                clipContext);

            // An empty result means existing features already cover the whole drawn area, so
            // nothing is created.
            if (GeometryUtils.IsNullOrEmpty(geometry))
            {
                return;
            }

            // create polygon in output spatial reference
            SimpleCreator.AutoAssignCatchmentsAfterCreating = AutoAssignCatchmentsAfterCreating;
            SimpleCreator.AutoAssignDistance = AutoAssignmentDistance;
            // Clipping can cut the polygon into separate pieces; for example, a rectangle crossed
            // by one existing strip becomes two parts. Each part becomes its own catchment with
            // its own OID.
            IGeometry[] geometries = GeometryUtils.SplitMultipartGeometry(geometry);

            foreach (IGeometry geom in geometries)
            {
                int oid = SimpleCreator.CreateCatchment(geom, new FogAreaConstructionParameters());
                // A copy of the part is handed on, so geom itself is not shared with the
                // densifying pass.
                AddTopologicallySignificantPointsToAffectedBoundaries(
                    GeometryUtils.CreateCopy(geom), oid);
            }
        }

        private void AddTopologicallySignificantPointsToAffectedBoundaries(IGeometry geometry, int newlyCreatedOid)
        {
            IFogConnectableAreaTypesCollection areaTypes = Structure.RunoffAreaTypes;
            var selectedAreaType = areaTypes.SelectedItem ?? areaTypes.FirstOrDefaultItemInSelectedGroup;
            // Walks every group and every type in it that has an element, not only the type used
            // for clipping, projecting the new part into each feature class first.
            foreach (var groupedAreaTypes in areaTypes)
            {
                foreach (var areaType in groupedAreaTypes.Where(areaType => areaType.Element != null))
                {
                    IGeometry translatedGeometry = GeometryUtils.CopyAndProject(geometry,
                                                                                areaType.Element.ESRIFeatureClass);
                    // Only the selected type is passed the new catchment's OID; every other type
                    // gets -1.
                    CatchmentShapeDensifier.AddExtraPointsToBoundaryCatchments(areaType, translatedGeometry,
                                                                               areaType == selectedAreaType ? newlyCreatedOid : -1);
                }
            }
        }

        /// <summary>
        /// Subtracts every intersecting, non-empty feature of the area type from a copy of the
        /// polygon and returns what is left, which may be empty or multipart.
        /// </summary>
        protected virtual IGeometry ClipPolygonByExistingInternal(IFogRunoffSourceAreaType areaType, IPolygon polygon,
                                                                  ClipCatchmentContext clipContext)
        {
            // copy geometry to avoid its unintentional modification
            polygon = GeometryUtils.CreateCopy(polygon);
            IFogElement element = areaType.Element;
            int catchementTypeIndex = element.Fields.FindESRIIndex(CATCHMENT_TYPE_FOG_FIELD_NAME);
            string catchementTypeFilter = string.Empty;
            // When the class has no CatchmentType field, the filter stays empty and features of
            // all catchment types clip the polygon.
            if (catchementTypeIndex >= 0)
            {
                catchementTypeFilter = string.Format("{0}={1}",
                                                     element.Fields.FindESRIName(CATCHMENT_TYPE_FOG_FIELD_NAME),
                                                     areaType.CatchmentType);
            }

            // The copy is calibrated, projected into the element's spatial reference and
            // simplified, so the spatial query and the topological operations work on a valid
            // geometry in the class's coordinates.
            GeometryUtils.Calibrate(polygon, element.ESRISpatialReference);
            GeometryUtils.Project(polygon, element.ESRISpatialReference);
            GeometryUtils.Simplify(polygon, true);
            IQueryFilter spatialFilter = GdbUtils.CreateSpatialFilter(polygon, element.ESRIFeatureClass);
            if (!string.IsNullOrEmpty(catchementTypeFilter))
            {
                spatialFilter.WhereClause = catchementTypeFilter;
            }

            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, spatialFilter, true))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    if (GeometryUtils.IsNullOrEmpty(feature.Shape))
                        continue;

                    IGeometry featureGeometry = GeometryUtils.Simplify(feature.ShapeCopy, true);
                    var topoOp = polygon as ITopologicalOperator;
                    if (topoOp != null)
                    {
                        // A zero-dimensional intersection gives the points where the polygon
                        // touches or crosses the feature. It is taken before the difference
                        // removes the overlap, and only non-empty results are recorded.
                        IGeometry boundaryPointGeometry = topoOp.Intersect(featureGeometry, esriGeometryDimension.esriGeometry0Dimension);
                        if (clipContext != null && !boundaryPointGeometry.IsEmpty)
                        {
                            clipContext.AddElementData(element, feature.OID, boundaryPointGeometry);
                        }

                        // Each difference replaces polygon, so the next feature is subtracted from
                        // what remains; topoOp is recast on each pass to follow the new geometry.
                        polygon = (IPolygon)topoOp.Difference(featureGeometry);
                    }

                    // Only the simplified feature copy is released here; the spatial filter
                    // follows after the cursor closes.
                    CommonUtils.ReleaseComObject(featureGeometry);
                }
            }

            CommonUtils.ReleaseComObject(spatialFilter);

            return polygon;
        }
    }
}
