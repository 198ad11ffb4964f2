/*
 * Each Map call looks up its field's index in Source once, at mapping time, and stores a closure.
 * TransferMappedValues later replays those closures against a row buffer, reading the buffer at
 * the stored positions. Source must therefore be set before any Map call, and the buffers passed
 * in must come from a table with the same field layout. A field missing from Source throws
 * FogSourceFieldMappingException while the mapping is being set up, not during transfer.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Common.Utilities.Mapping
{
    /// <summary>
    /// Copies values of the Source table's fields, named by their ESRI names, into the properties
    /// of a class instance. A field value of DBNull gives null.
    /// </summary>
    public class SimpleFieldToClassMapping<T> where T : class
    {
        /// <summary>
        /// Holds one closure per mapped property, in the order the Map calls were made.
        /// </summary>
        private readonly List<Action<IRowBuffer, T>> m_mappings = new List<Action<IRowBuffer, T>>();

        public ITable Source { get; set; }

        public void Map<TValue>(string fieldName, Action<T, TValue> propertySetter)
            where TValue : class
        {
            Map(fieldName, propertySetter, null);
        }

        public void Map<TValue>(string fieldName, Action<T, TValue> propertySetter, IFogValueConverter converter)
            where TValue : class
        {
            // The converter, if any, sees null for a DBNull field. A result that is not a TValue
            // throws InvalidCastException during transfer, while a null result sets the property
            // to null.
            int index = FindSourceField(fieldName);
            m_mappings.Add((buffer, instance) => propertySetter(instance, (TValue)ReadValue(buffer, index, converter)));
        }

        public void MapNullable<TValue>(string fieldName, Action<T, TValue?> propertySetter)
            where TValue : struct
        {
            MapNullable(fieldName, propertySetter, null);
        }

        public void MapNullable<TValue>(string fieldName, Action<T, TValue?> propertySetter, IFogValueConverter converter)
            where TValue : struct
        {
            int index = FindSourceField(fieldName);
            m_mappings.Add((buffer, instance) =>
                {
                    object value = ReadValue(buffer, index, converter);
                    // Both a DBNull field and a converter that returns null give the property null
                    // rather than a default value.
                    if (value == null)
                    {
                        propertySetter(instance, null);
                    }
                    else
                    {
                        // Field values come as the column's own type, e.g. short or double.
                        propertySetter(instance, value is TValue ? (TValue)value : (TValue)Convert.ChangeType(value, typeof(TValue)));
                    }
                });
        }

        public void MapShape<TValue>(Action<T, TValue> propertySetter)
            where TValue : class, IGeometry
        {
            MapShape(propertySetter, null);
        }

        /// <summary>
        /// The shape is handed on as a copy; with a spatial reference given, the copy is projected
        /// into it.
        /// </summary>
        public void MapShape<TValue>(Action<T, TValue> propertySetter, ISpatialReference projectionSpatialReference)
            where TValue : class, IGeometry
        {
            // Source must be an IFeatureClass here, or this cast throws.
            int index = FindSourceField(((IFeatureClass)Source).ShapeFieldName);
            m_mappings.Add((buffer, instance) =>
                {
                    var shape = ReadValue(buffer, index, null) as IGeometry;
                    if (shape != null)
                    {
                        // Because Project changes its geometry in place, it works on the clone, so
                        // the geometry held by the row buffer stays untouched.
                        shape = (IGeometry)((IClone)shape).Clone();
                        if (projectionSpatialReference != null)
                        {
                            shape.Project(projectionSpatialReference);
                        }
                    }
                    propertySetter(instance, (TValue)shape);
                });
        }

        public void MapOid(Action<T, int> propertySetter)
        {
            int index = FindSourceField(Source.OIDFieldName);
            // This does not go through ReadValue, so there is no DBNull handling and no converter.
            // A DBNull value would make Convert.ToInt32 throw.
            m_mappings.Add((buffer, instance) => propertySetter(instance, Convert.ToInt32(buffer.get_Value(index))));
        }

        /// <summary>
        /// Runs every mapping in the order they were made.
        /// </summary>
        public void TransferMappedValues(IRowBuffer buffer, T instance)
        {
            foreach (Action<IRowBuffer, T> mapping in m_mappings)
            {
                mapping(buffer, instance);
            }
        }

        private int FindSourceField(string fieldName)
        {
            int index = Source.FindField(fieldName);
            // FindField returns -1 when the name is absent.
            if (index < 0)
            {
                throw new FogSourceFieldMappingException("Source fields are not found in correspondent class")
                    {
                        MissingFieldName = fieldName
                    };
            }
            return index;
        }

        private static object ReadValue(IRowBuffer buffer, int index, IFogValueConverter converter)
        {
            object value = buffer.get_Value(index);
            if (value is DBNull)
            {
                value = null;
            }
            // With no converter, the value is returned as read, or null for DBNull.
            return converter == null ? value : converter.Convert(value);
        }
    }
}
