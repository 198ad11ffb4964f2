/*
 * Collects the features of the target element's layer that intersect a query geometry and returns
 * them as pairs of OID and ID value. GetSelectedRows projects a copy of the geometry into the
 * feature class's spatial reference. It then builds a spatial filter limited to the element's
 * fields plus the ID field and reads each feature's ID through a search cursor. Features whose ID
 * is empty are not returned, but a flag on the result records that they were skipped.
 * TargetElement and IdField must be set before the call.
 */
using System;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual.Model;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public class FogAssignEntityCollector
    {
        public IFogElement TargetElement { get; set; }
        public IFogField IdField { get; set; }

        public virtual IFogManualAssignmentNames GetSelectedRows(IGeometry queryGeometry, CursorOptions options)
        {
            // A geometry that fails the IsNullOrEmpty check gives an empty result before the layer
            // is touched.
            if (queryGeometry.IsNullOrEmpty())
                return new FogManualAssignmentNames();

            var featureLayer = TargetElement.ESRIFeatureLayer;
            // Layer validity and selectability are checked only when options is not NONE, so with
            // NONE the layer is used without this check.
            if (options != CursorOptions.NONE && !IsValidAndSelectable(featureLayer))
                return new FogManualAssignmentNames();

            FogManualAssignmentNames selectedObjectsFormatted = new FogManualAssignmentNames();

            var selectedFeatureClass = featureLayer.FeatureClass;
            // The projected geometry is released after the cursor loop, so nothing returned from
            // here may keep a reference to it.
            queryGeometry = queryGeometry
                .CreateCopy()
                .Project(selectedFeatureClass);

            var fields = FOGCursor.MakeFieldsList(TargetElement, true, true, IdField.InternalName);
            var whereClause = string.Empty;

            var filter = GdbUtils.CreateSpatialFilter(queryGeometry, selectedFeatureClass);
            filter.SubFields = fields;
            filter.WhereClause = whereClause;

            using (var cursor = FOGCursor.MakeSearchCursor(featureLayer, filter, true, options))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    // The value is cast to string, so an ID field holding a non-string value
                    // throws InvalidCastException here, while a null value passes through as null.
                    var featureId = (string) GdbUtils.GetRowValue(feature, IdField.ESRIIndex);
                    if (!String.IsNullOrEmpty(featureId))
                    {
                        var newRowName = new SimplifiedRowName(feature.OID, featureId);
                        selectedObjectsFormatted.Add(newRowName);
                    }
                    else
                    {
                        selectedObjectsFormatted.WereEmptyNamesFoundAndIgnored = true;
                    }
                }
            }

            // Released only after the cursor's using block has disposed the cursor.
            CommonUtils.ReleaseComObjects(filter, queryGeometry);

            return selectedObjectsFormatted;
        }

        protected bool IsValidAndSelectable(IFeatureLayer featureLayer)
        {
            return featureLayer != null && featureLayer.Valid && featureLayer.Selectable;
        }
    }
}
