/*
 * Copies field values from one row into a row buffer through a field mapping, optionally copying
 * and projecting the geometry. One of the Initialize methods must run first to set the mapping
 * and, for feature class targets, the spatial reference the geometry is projected into. CopyValues
 * then walks the target fields and pulls each editable value from its mapped source field.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common.Utilities.Mapping;
using FOG.Interfaces;

namespace FOG.Common.Utilities
{
    public class RowValueCopier
    {
        public RowValueCopier()
        {
            // Geometry is copied by default; when this is false the target shape field is left
            // untouched.
            CloneGeometry = true;
        }

        private IFogFieldMapping Mapping { get; set; }

        private ISpatialReference DestinationSpatialReference { get; set; }

        public bool CloneGeometry { get; set; }

        public void InitializeMappingByName(ITable source, ITable target)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (target == null)
                throw new ArgumentNullException("target");

            Mapping =
                new FogFieldMappingFactory().CreateSimpleMapper(source, target).UsingSimpleFieldNameMapping().Value;
            // Only feature class targets set a spatial reference; a non-feature target keeps
            // whatever an earlier call stored.
            if (target is IFeatureClass)
            {
                DestinationSpatialReference = GdbUtils.GetSpatialReference((IFeatureClass) target);
            }
        }

        public void InitializeMappingByName(IFeatureClass source, IFeatureClass target)
        {
            InitializeMappingByName((ITable)source, (ITable)target);
        }

        public void InitializeMappingFromExisting(IFogFieldMapping mapping)
        {
            if (mapping == null)
                throw new ArgumentNullException("mapping");
            Mapping = mapping;

            if (mapping.Target is IFeatureClass)
            {
                DestinationSpatialReference = GdbUtils.GetSpatialReference((IFeatureClass)mapping.Target);
            }
        }

        /// <summary>
        /// Maps the table onto itself and leaves DestinationSpatialReference unchanged.
        /// </summary>
        public void InitializeMappingToItsel(ITable source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            Mapping = new FogFieldMappingFactory().CreateSimpleMapper(source, source).UsingSelfMapping().Value;
        }

        public IRowBuffer CopyValuesToNewBuffer(IRow sourceRow)
        {
            // The buffer is created for the source row's own table, so its fields are treated as
            // targets through the current mapping.
            IRowBuffer result = GdbUtils.CreateRowBuffer(sourceRow.Table);
            CopyValues(sourceRow, result);
            return result;
        }

        public void CopyValues(IRow sourceRow, IRowBuffer targetRow)
        {
            if (sourceRow == null)
                throw new ArgumentNullException("sourceRow");
            if (targetRow == null)
                throw new ArgumentNullException("targetRow");
            if (Mapping == null)
                throw new InvalidOperationException("Mapping is null");

            IFields targetFields = targetRow.Fields;
            for (int i = 0, count = targetFields.FieldCount; i < count; ++i)
            {
                IField targetField = targetFields.get_Field(i);
                // Non-editable fields are skipped, and the field object is released on every path
                // through the loop.
                if (!targetField.Editable)
                {
                    CommonUtils.ReleaseComObject(targetField);
                    continue;
                }
                if (targetField.Type == esriFieldType.esriFieldTypeGeometry)
                {
                    // Geometry comes from ShapeCopy, so projecting it does not change the source
                    // feature. The target must then be an IFeatureBuffer.
                    if (CloneGeometry && sourceRow is IFeature)
                    {
                        IGeometry geometry = ((IFeature) sourceRow).ShapeCopy;
                        if (DestinationSpatialReference != null)
                        {
                            GeometryUtils.Project(geometry, DestinationSpatialReference);
                        }
                        ((IFeatureBuffer) targetRow).Shape = geometry;
                    }
                }
                else
                {
                    int sourceIndex = Mapping.GetSourceIndex(i);
                    // A negative index means the field is unmapped, so it keeps its current value.
                    if (sourceIndex >= 0)
                    {
                        targetRow.set_Value(i, sourceRow.get_Value(sourceIndex));
                    }
                }
                CommonUtils.ReleaseComObject(targetField);
            }
            CommonUtils.ReleaseComObject(targetFields);
        }
    }
}
