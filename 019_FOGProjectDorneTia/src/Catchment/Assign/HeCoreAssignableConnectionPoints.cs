namespace FOG.Project.DorneTia.Catchment.Assign {
    using System;
    using System.Linq;

    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common;
    using FOG.Common.Utilities;
    using FOG.Interfaces;
    using FOG.Project.DorneTia.Properties;

    /// <summary>
    ///     Class to prepare and operate collection for assignment
    /// </summary>
    public abstract class HeCoreAssignableConnectionPoints : IHeCoreAssignableConnectionPoints {
        /// <summary>
        /// runoff source "feature class"
        /// </summary>
        protected IFeatureLayer m_connectionPointFeatureLayer;

        /// <summary>
        /// runoff source "feature class"
        /// </summary>
        protected IFeatureClass m_connectionPointFeatureClass;

        /// <summary>
        /// write properties "names" will be used for update request
        /// </summary>
        protected string m_connectionPointFieldNames;

        /// <summary>
        /// runoff source spatial intersection filter
        /// </summary>
        protected ISpatialFilter m_connectionPointSpatialFilter;

        /// <summary>
        /// connection id field of catchment connection point
        /// </summary>
        protected IFogField m_connectionPointIdField;

        /// <summary>
        /// connection type field of catchment connection point
        /// </summary>
        protected IFogField m_connectionPointTypeField;

        /// <summary>
        /// sets filter based on sewer type and connection point boundary
        /// </summary>
        /// <param name="catchmentType">type of catchment runoff source that is intending to connect</param>
        /// <param name="connectionPointsBoundary">boundary for searching intersectable connection points</param>
        public abstract void PrepareSewerTypeCompatibleFilter(HeSewerType catchmentType,
                                                              IGeometry connectionPointsBoundary);

        /// <summary>
        /// Gets catchment connection point types by site area layer type
        /// </summary>
        /// <param name="siteLayerType">The site area layer type</param>
        /// <returns>Array of site connection point sewer types which are predefined for site area type</returns>
        protected abstract HeSewerType[] GetCompatibleConnectionPointTypes(SiteLayerType siteLayerType);

        /// <summary>
        ///     sets <see cref="ConnectionPointElement" /> and prepares its fields and data sources
        /// </summary>
        /// <param name="connectionPointElement">the catchment features element to search</param>
        public void Initialize(IFogElement connectionPointElement) {
            // Initialize must run before any filter or search method, because every field below is
            // read from this element.
            this.ConnectionPointElement       = connectionPointElement;
            this.m_connectionPointIdField     = this.ConnectionPointElement.Fields.IDField;
            this.m_connectionPointTypeField   = this.ConnectionPointElement.Fields[HeStructureConstants.ConnectionPoints.TYPE];
            // The sub-field list always carries the shape, the object id, the connection id and
            // the type, so cursors built from the spatial filter can read all four.
            this.m_connectionPointFieldNames  =
                FOGCursor.MakeFieldsList(
                    this.ConnectionPointElement,
                    addShape: true,
                    addOid: true,
                    fogFieldNames: new[] {
                                                    this.m_connectionPointIdField.InternalName,
                                                    this.m_connectionPointTypeField.InternalName
                                                });
            this.m_connectionPointFeatureLayer = this.ConnectionPointElement.ESRIFeatureLayer;
            this.m_connectionPointFeatureClass = this.ConnectionPointElement.ESRIFeatureClass;
        }

        /// <summary>
        /// the catchment features element to search
        /// </summary>
        public IFogElement ConnectionPointElement { get; private set; }

        /// <summary>
        /// determines if the assignment will be performed accounting selection, or all connection points
        /// </summary>
        public bool UseSelectedConnectionPointsOnly { get; set; }

        /// <summary>
        ///     sets filter based on site layer type and connection point boundary
        /// </summary>
        /// <param name="siteLayerType">area sewer type that contains or will contain polygons assigned to the collection</param>
        /// <param name="connectionPointsBoundary">boundary for searching intersectable connection points</param>
        public void PrepareSiteAreaTypeCompatibleFilter(SiteLayerType siteLayerType, IGeometry connectionPointsBoundary) {
            // A fresh filter is built on every call, so a where clause or geometry from an earlier
            // preparation never carries over.
            this.RegenerateSpatialFilterInstance();
            // Each compatible type becomes one equality clause on the type field, written as the
            // enum's integer value; for example types 1 and 3 give "TYPE=1 OR TYPE=3".
            var typeClauses =
                this.GetCompatibleConnectionPointTypes(siteLayerType)
                    .Cast<HeSewerType>()
                    .Select(sewerType =>
                            string.Format(
                                "{0}={1:d}",
                                this.m_connectionPointTypeField.ESRIName,
                                sewerType)).ToArray();
            // If no types are compatible, the join gives an empty where clause, so only the
            // boundary restricts the search.
            var filter = string.Join(" OR ", typeClauses);
            this.m_connectionPointSpatialFilter.Geometry = connectionPointsBoundary;
            this.m_connectionPointSpatialFilter.WhereClause = filter;
        }

        /// <summary>
        /// Tries to release existing spatial filter and makes new instance
        /// </summary>
        protected void RegenerateSpatialFilterInstance() {
            // The previous filter is a COM object; it is released before being replaced so that it
            // is not left waiting on garbage collection.
            if (this.m_connectionPointSpatialFilter != null) {
                CommonUtils.ReleaseComObject(this.m_connectionPointSpatialFilter);
            }
            // Only the prepared sub-fields are fetched, and intersection is the spatial test, so
            // touching points on the boundary count as matches.
            this.m_connectionPointSpatialFilter = new SpatialFilterClass {
                GeometryField =
                    this.ConnectionPointElement.Fields.ShapeFieldName,
                SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects,
                SubFields = this.m_connectionPointFieldNames
            };
        }

        /// <summary>
        /// Returns cursor to iterate through connection points
        /// </summary>
        /// <returns>search cursor of available and compatible catchment connection points</returns>
        public FOGCursor Search() {
            // With selection mode on, the layer's selection set limits the result; otherwise the
            // whole feature class is searched. In both cases the prepared spatial filter must
            // already exist.
            return this.UseSelectedConnectionPointsOnly
                       ? FOGCursor.MakeSearchCursor(
                             this.m_connectionPointFeatureLayer,
                             this.m_connectionPointSpatialFilter,
                             true,
                             CursorOptions.UseTableSelection)
                       : FOGCursor.MakeSearchCursor(
                             this.m_connectionPointFeatureClass,
                             this.m_connectionPointSpatialFilter,
                             true);
        }

        /// <summary>
        /// Retrurns updated geometry of the connection point in the proper spatial field
        /// </summary>
        /// <param name="feature">connection point</param>
        /// <returns>simplified connection point geometry</returns>
        public IGeometry GetGeometryForConnectionPoints(IFeature feature) {
            // ShapeCopy is used so that simplifying and projecting never changes the feature's own
            // stored shape.
            var geometry = feature.ShapeCopy;
            // simplify connection points, connection points should be always simple because they are points
            geometry.Simplify(true);
            // reproject geometry to catchment model connection layer
            GeometryUtils.Project(geometry, this.ConnectionPointElement.ESRISpatialReference);
            // The returned geometry is in the connection point element's spatial reference,
            // whatever the source feature used.
            return geometry;
        }
    }
}
