namespace FOG.Project.DorneTia.Catchment.Assign {
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common;
    using FOG.Common.Utilities;
    using FOG.Interfaces;

    /// <summary>
    /// Fog spatial index of disk spatial indexes (by extent). The index can contain information wither for selected records or for entire dataset.
    /// </summary>
    public class HeRunoffAreaSubsetIndex : System.IDisposable {
        /// <summary>
        /// true, means that the index will contain information for selected records in the feature layer; 
        /// false, means that the index will contain information for entire feature class.
        /// </summary>
        public bool UseSelection { get; set; }

        /// <summary>
        /// the united area of polygons in created index
        /// </summary>
        public IPolygon UnitedArea { get; private set; }

        /// <summary>
        /// prerequisite for initializing an object, data will be taken from the element 
        /// </summary>
        public IFogElement AreaElement { get; set; }

        /// <summary>
        /// provides specific situation when initialization was called when selection set was empty
        /// </summary>
        public bool IsEmpty { get; private set; }

        /// <summary>
        /// Gets or sets area spatial index for initialized data subset
        /// </summary>
        private FogSpatialIndexQuery AreaFeatureIndex { get; set; }

        /// <summary>
        /// true after the index has been initialized
        /// </summary>
        public bool Initialized { get; private set; }

        /// <summary>
        /// Initializes the index
        /// </summary>
        /// <param name="filter">not null for selected subset, null - for entire feature class</param>
        public virtual void Initialize(IQueryFilter filter) {
            // The union has to exist before IsEmpty is worked out; an empty selection gives an
            // empty index instead of an error.
            this.CreateUnitedArea(filter);
            this.IsEmpty = GeometryUtils.IsNullOrEmpty(this.UnitedArea);
            this.AreaFeatureIndex = this.CreateAreaFeatureIndex(filter);
            // Searches before this point fail, because AreaFeatureIndex is still null.
            this.Initialized = true;
        }

        /// <summary>
        /// Initializes area feature index
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>index for the data subset</returns>
        protected virtual FogSpatialIndexQuery CreateAreaFeatureIndex(IQueryFilter filter) {
            // The UseSelection setting must stay the same between building the union and building
            // the index, or the two would describe different sets of features.
            return this.UseSelection
                       ? FogSpatialIndexQuery.CreateForSelection(this.AreaElement.ESRIFeatureLayer, filter, null)
                       : FogSpatialIndexQuery.CreateForEntireClass(
                           this.AreaElement.ESRIFeatureClass,
                           filter,
                           null);
        }

        /// <summary>
        /// Make polygon union of areas created by the filter
        /// </summary>
        /// <param name="filter">depending of the value original feature layer or feature classes are used</param>
        protected virtual void CreateUnitedArea(IQueryFilter filter) {
            this.UnitedArea = this.UseSelection
                                  ? MakeSelectionPolygonUnion(
                                      this.AreaElement.ESRIFeatureLayer, filter)
                                  : MakePolygonUnion(this.AreaElement.ESRIFeatureClass, filter);
        }

        /// <summary>
        /// Creates Fog cursor on intersecting areas
        /// </summary>
        /// <param name="geometry">geometry to intersect areas with</param>
        /// <returns>cursor of intersecting areas</returns>
        public FOGCursor GetIntersectingAreas(IGeometry geometry) {
            var areaCursor = this.AreaFeatureIndex.GetIntersectingFeatures(geometry);
            return FOGCursor.MakeSearchCursor(areaCursor);
        }

        /// <summary>
        /// Checks if the specified geometry doesn't pass area border, it could crosses an area partially.
        /// </summary>
        /// <param name="geometry">geometry, we checking a potential walk in</param>
        /// <returns>true, geometry has intersections out of united runoff area</returns>
        public bool HasOverlappingAreas(IGeometry geometry) {
            // Null or empty geometry is reported as an argument-null error even when the object
            // itself exists.
            if (GeometryUtils.IsNullOrEmpty(geometry)) {
                throw new System.ArgumentNullException("geometry");
            }
            var type = geometry.GeometryType;
            if (type != esriGeometryType.esriGeometryPoint && type != esriGeometryType.esriGeometryPolygon) {
                throw new System.InvalidOperationException("Operation supports points and polygons");
            }
            // find intersecting
            var intersectingIds = this.AreaFeatureIndex.GetIntersectingFeatureOids(geometry);
            // An empty result from the index means no area could overlap, so the costly geometric
            // test is skipped.
            if (intersectingIds == null || intersectingIds.Length == 0) {
                return false;
            }
            // no further checks for points
            if (type == esriGeometryType.esriGeometryPoint) {
                return true;
            }
            // Polygons that only touch or share a border with the united area should not count, so
            // the test runs against the union rather than against each single area.
            return GeometryUtils.IsReallyIntersectingArea(geometry, this.UnitedArea);
        }

        /// <summary>
        /// Calculates union of polygons, created the specified catalog path and filter
        /// </summary>
        /// <param name="featureClass">the path to polygon feature class feature classes with polygon geometry</param>
        /// <param name="queryFilter">filter for polygons</param>
        /// <returns>union of polygons</returns>
        private static IPolygon MakePolygonUnion(IFeatureClass featureClass, IQueryFilter queryFilter) {
            return GeometryUtils.MakePolygonUnion(featureClass, queryFilter);
        }

        /// <summary>
        /// Calculates union of selected polygons, created the specified catalog path and filter
        /// </summary>
        /// <param name="featureLayer">the path to polygon feature class layer with polygon geometry</param>
        /// <param name="queryFilter">filter for polygons</param>
        /// <returns>union of polygons</returns>
        private static IPolygon MakeSelectionPolygonUnion(IFeatureLayer featureLayer, IQueryFilter queryFilter) {
            // The cast assumes the layer supports feature selection, which ArcGIS feature layers
            // do.
            return GeometryUtils.MakePolygonUnion(featureLayer.FeatureClass, ((IFeatureSelection)featureLayer).SelectionSet, queryFilter);
        }

        /// <summary>
        /// Cleans area element and polygons
        /// </summary>
        public void Dispose() {
            // Dispose can be called more than once, because the index is checked for null and then
            // set to null.
            this.AreaElement = null;

            //clean united polygon
            this.UnitedArea = null;

            //clean disk area spatial index
            if (this.AreaFeatureIndex != null) {
                this.AreaFeatureIndex.Dispose();
            }
            this.AreaFeatureIndex = null;
        }
    }
}
