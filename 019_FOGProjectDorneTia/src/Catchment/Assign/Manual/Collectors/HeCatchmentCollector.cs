namespace FOG.Project.DorneTia.Catchment.Assign.Manual.Collectors {
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.Catchment.Assignment.Manual;
    using FOG.Project.Catchment.Assignment.Manual.Model;

    /// <summary>
    /// Catchment collector of preselected inlets
    /// </summary>
    public abstract class HeCatchmentCollector : FogAssignEntityCollector {
        /// <summary>
        /// Creates spatial filter to restrict source reading
        /// </summary>
        /// <param name="queryGeometry">geometry of points or area</param>
        /// <returns>spatial filter for source reading</returns>
        protected abstract ISpatialFilter CreateCompatibleSpatialFilter(IGeometry queryGeometry);

        /// <summary>
        ///     Gets names from <paramref name="options" /> inlets which intersect <paramref name="queryGeometry" />
        /// </summary>
        /// <param name="queryGeometry">point or polygon, the query is based on</param>
        /// <param name="options">which of inlets will be selected: selected only, all</param>
        /// <returns>
        ///     short inlets description
        /// </returns>
        public override IFogManualAssignmentNames GetSelectedRows(IGeometry queryGeometry, CursorOptions options) {
            // Empty geometry gives an empty result and no query is run.
            if (GeometryUtils.IsNullOrEmpty(queryGeometry)) {
                return new FogManualAssignmentNames();
            }
            var sourceFeatureLayer = this.TargetElement.ESRIFeatureLayer;
            // When the layer is not valid or not selectable, selection-based options give an empty
            // result instead of searching the whole class.
            if (options != CursorOptions.None && !this.IsValidAndSelectable(sourceFeatureLayer)) {
                return new FogManualAssignmentNames();
            }
            var ret = new FogManualAssignmentNames();
            var sourceFeatureClass = this.TargetElement.ESRIFeatureClass;
            // The query geometry is projected into the class's spatial reference, and only that
            // copy is released later, so the caller's geometry is left unchanged.
            queryGeometry = GeometryUtils.CopyAndProject(queryGeometry, sourceFeatureClass);
            var filter = this.CreateCompatibleSpatialFilter(queryGeometry);
            using (var cursor = options == CursorOptions.None
                                    ? FOGCursor.MakeSearchCursor(sourceFeatureClass, filter, true)
                                    : FOGCursor.MakeSearchCursor(sourceFeatureLayer, filter, true, options)) {
                foreach (var feature in cursor.Features) {
                    // Features with a null or empty id are skipped, and the result records that
                    // this happened.
                    var id = (string)GdbUtils.GetRowValue(feature, this.IdField.ESRIIndex);
                    if (!string.IsNullOrEmpty(id)) {
                        var newName = new SimplifiedRowNameWithGeometry(feature.OID, id) { Geometry = feature.ShapeCopy };
                        ret.Add(newName);
                    } else {
                        ret.WereEmptyNamesFoundAndIgnored = true;
                    }
                }
            }
            // The filter and the projected copy are released only after the cursor has been
            // disposed.
            CommonUtils.ReleaseComObjects(new object[] { filter, queryGeometry });
            return ret;
        }
    }
}
