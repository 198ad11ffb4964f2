/*
 * Copies one row's field values into a target through a field mapping. The loop walks each target
 * field and reads its mapped source field, with blobs read separately. Geometry-to-geometry values
 * go through CreateCopy, then the optional converter, then projection into the target feature
 * class. Subclasses decide only how a value is written: into an IRowBuffer or into an
 * IFogPartialRowBuffer by index.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects.Row;

namespace FOG.Project.ExportImport.Core.Copying
{
    public abstract class AbstractRowCopier<TRow> where TRow : class
    {
        protected AbstractRowCopier(IFieldMappingWithConverters fieldMapping)
        {
            FieldMapping = fieldMapping; 
            // Projector defaults to the simple projector, and its public setter lets callers
            // replace it before CopyValues.
            Projector = new FogSimpleGeometryProjector();
        }

        private IFieldMappingWithConverters FieldMapping { get; set; }

        public IFogGeometryProjector Projector { get; set; }

        public void CopyValues(IRow sourceRow, TRow targetRow)
        {
            var sourceTable = FieldMapping.Source;
            var targetTable = FieldMapping.Target;
            // The loop runs over target fields, so source fields without a mapped target are
            // ignored.
            for (int targetIndex = 0; targetIndex < targetTable.Fields.FieldCount; targetIndex++)
            {
                // A negative index means there is no source field, and the target keeps whatever
                // value it already had.
                int sourceIndex = FieldMapping.GetSourceIndex(targetIndex);
                // Mapping for current field may not be set if field is missing in source table layout
                if (sourceIndex >= 0)
                {
                    var value = GetRowValue(sourceRow, sourceIndex);

                    // Geometry handling applies only when both sides are geometry fields, and the
                    // later cast assumes the target table is then a feature class.
                    bool isFeatureClassCopying = 
                        sourceTable.Fields.get_Field(sourceIndex).Type == esriFieldType.esriFieldTypeGeometry &&
                        targetTable.Fields.get_Field(targetIndex).Type == esriFieldType.esriFieldTypeGeometry;
                    if (isFeatureClassCopying)
                    {
                        value = GeometryUtils.CreateCopy(value as IGeometry);
                    }

                    // The converter sees the geometry before projection, so it works in the
                    // source's coordinates.
                    var converter = FieldMapping.GetTargetConverter(targetIndex);
                    if (converter != null)
                    {
                        value = converter.Convert(value);
                    }

                    if (isFeatureClassCopying)
                    {
                        value = Projector.ProjectToDataset(value as IGeometry, (IFeatureClass)targetTable);
                    }

                    // A write failure is rewrapped with both field names and the value text.
                    // Example: "Failed to copy A->B value 5".
                    try 
                    {
                        SetTargetRowValue(targetRow, targetIndex, value);
                    }
                    catch (Exception exception)
                    {
                       throw new Exception(
                           string.Format(
                                @"Failed to copy {0}->{1} value {2}", 
                                sourceTable.Fields.get_Field(sourceIndex).Name,
                                targetTable.Fields.get_Field(targetIndex).Name,
                                value != null ? value.ToString() : string.Empty),
                            exception);
                    }
                }
            }
        }

        /// <summary>
        /// Blob fields use GetRowBlobValue; every other type uses GetRowValue.
        /// </summary>
        private object GetRowValue(IRowBuffer rowBuffer, int fieldIndex)
        {
            var sourceFieldType = rowBuffer.Fields.get_Field(fieldIndex).Type;
            if (sourceFieldType == esriFieldType.esriFieldTypeBlob)
            {
                return GdbUtils.GetRowBlobValue(rowBuffer, fieldIndex);
            }
            return GdbUtils.GetRowValue(rowBuffer, fieldIndex);
        }

        protected abstract void SetTargetRowValue(TRow targetRow, int targetIndex, object sourceValue);
    }

    public class RowCopierToRow : AbstractRowCopier<IRowBuffer>
    {
        public RowCopierToRow(IFieldMappingWithConverters fieldMapping) : base(fieldMapping)
        {
        }

        protected override void SetTargetRowValue(IRowBuffer targetRow, int targetIndex, object sourceValue)
        {
            GdbUtils.SetRowValue(targetRow, targetIndex, sourceValue);
        }
    }

    public class RowCopierToPartialRowBuffer : AbstractRowCopier<IFogPartialRowBuffer>
    {
        public RowCopierToPartialRowBuffer(IFieldMappingWithConverters fieldMapping) : base(fieldMapping)
        {
        }

        protected override void SetTargetRowValue(IFogPartialRowBuffer targetRow, int targetIndex, object sourceValue)
        {
            // Writes straight into the partial buffer at the target field index.
            targetRow[targetIndex] = sourceValue;
        }
    }
}
