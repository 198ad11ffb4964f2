/*
 * Copies editable attribute values from a source row into a row buffer, pairing the fields by
 * index.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Catchment
{
    public class NotStandardFieldCopier
    {
        public void CopyNonStandardFieldValues(IFogRow source, IRowBuffer target)
        {
            for (int i = 0; i < target.Fields.FieldCount; i++)
            {
                var field = target.Fields.get_Field(i);
                // Object ID and geometry fields are skipped, so the buffer keeps its own key and
                // shape.
                if (field.Editable && field.Type != esriFieldType.esriFieldTypeOID && field.Type != esriFieldType.esriFieldTypeGeometry)
                {
                    GdbUtils.SetRowValue(target, i, source[i]);
                }
            }
        }
    }
}
