using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.Objects.Row
{
    /// <summary>
    /// Partial, theoretically unlimited set of properties for features and rows. Used during creation of new objects with the help of factories.
    /// Identified by an object of type IFogUniqueRowId
    /// </summary>
    public class FogPartialRowBuffer : IFogPartialRowBuffer
    {
        public IFogUniqueRowId Id { get; private set; }
        public IGeometry Shape { get; set; }

        public FogPartialRowBuffer(IFogUniqueRowId id)
        {
            Id = id;
        }

        /// <summary>
        /// The function checks if a value of the field has been explicitly set by client code
        /// </summary>
        /// <param name="index">Index of a field in specific dataset</param>
        public bool IsUndefined(int index)
        {
            return !m_values.ContainsKey(index);
        }

        /// <summary>
        /// Unset indices read as the shared Undefined sentinel, not null, so an explicit null value
        /// stays distinguishable from "never set".
        /// </summary>
        public object this[int index] 
        { 
            get
            {
                object result;
                return m_values.TryGetValue(index, out result)
                           ? result : Undefined;
            }
            set { m_values[index] = value; }
        }

        /// <summary>
        /// Compared by reference only; a fresh object cannot equal any real field value.
        /// </summary>
        public readonly static object Undefined = new object();

        /// <summary>
        /// Copies only explicitly set values. Non-editable fields are skipped, and a value equal to
        /// what the buffer already holds is not written again.
        /// </summary>
        public void ToRowBuffer(IRowBuffer rowBuffer)
        {
            foreach (var item in m_values)
            {
                int fieldIndex = item.Key;
                object newValue = item.Value;

                IField field = rowBuffer.Fields.get_Field(fieldIndex);
                if (field.Editable)
                {
                    object currentValue = GetRowValue(rowBuffer, fieldIndex);
                    if (!CommonUtils.AreObjectsEqual(currentValue, newValue))
                    {
                        // Blob fields need their own read and write helpers, both here and in
                        // GetRowValue.
                        if (field.Type != esriFieldType.esriFieldTypeBlob)
                            GdbUtils.SetRowValue(rowBuffer, fieldIndex, newValue);
                        else
                            GdbUtils.SetRowBlobValue(rowBuffer, fieldIndex, newValue);
                    }
                }
            }

            // A null Shape leaves the buffer's geometry as it is. On a plain row buffer the shape
            // is ignored.
            if (Shape != null && rowBuffer is IFeatureBuffer)
            {
                ((IFeatureBuffer)rowBuffer).Shape = Shape;
            }
        }

        private object GetRowValue(IRowBuffer rowBuffer, int fieldIndex)
        {
            esriFieldType type = rowBuffer.Fields.get_Field(fieldIndex).Type;
            if (type == esriFieldType.esriFieldTypeBlob)
                return GdbUtils.GetRowBlobValue(rowBuffer, fieldIndex);
            else
                return GdbUtils.GetRowValue(rowBuffer, fieldIndex);
        }

        private readonly Dictionary<int, object> m_values = new Dictionary<int, object>();
    }
    
}
