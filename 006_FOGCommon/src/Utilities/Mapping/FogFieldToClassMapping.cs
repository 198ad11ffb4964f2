/*
 * Maps fields of a layer element onto properties of T by internal field names, passing all the
 * work to a SimpleFieldToClassMapping<T>. Setting Element points the inner mapper's Source at the
 * element's ESRI table. Each Map or MapNullable call first turns the internal name into the name
 * that FindESRIName returns from the element's fields. Element must therefore be set before any
 * Map call, and once mappings are registered TransferMappedValues copies the mapped row buffer
 * values into an instance.
 */
using System;
using System.Linq.Expressions;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Common.Utilities.Mapping
{
    public class FogFieldToClassMapping<T> where T: class
    {
        private readonly SimpleFieldToClassMapping<T> m_internalMapper = new SimpleFieldToClassMapping<T>();

        private IFogElement m_element;
        public IFogElement Element
        {
            get { return m_element; }
            // The element must also be an IFogDataLayerSet, or the cast throws
            // InvalidCastException. Assigning null throws NullReferenceException when ESRITable is
            // read.
            set
            {
                m_element = value;
                m_internalMapper.Source = ((IFogDataLayerSet) m_element).ESRITable;
            }
        }

        /// <summary>
        /// Element.Fields must be an IDbSetFields, and with no Element set this throws
        /// NullReferenceException.
        /// </summary>
        public void Map<TValue>(string internalFieldName, Action<T, TValue> propertySetter)
            where TValue : class
        {
            m_internalMapper.Map(((IDbSetFields) Element.Fields).FindESRIName(internalFieldName), propertySetter);
        }

        public void Map<TValue>(string internalFieldName, Action<T, TValue> propertySetter, IFogValueConverter converter)
            where TValue : class
        {
            m_internalMapper.Map(((IDbSetFields) Element.Fields).FindESRIName(internalFieldName), propertySetter, converter);
        }

        public void MapNullable<TValue>(string internalFieldName, Action<T, TValue?> propertySetter)
            where TValue : struct
        {
            m_internalMapper.MapNullable(((IDbSetFields) Element.Fields).FindESRIName(internalFieldName), propertySetter);
        }

        public void MapNullable<TValue>(string internalFieldName, Action<T, TValue?> propertySetter, IFogValueConverter converter)
            where TValue : struct
        {
            m_internalMapper.MapNullable(((IDbSetFields) Element.Fields).FindESRIName(internalFieldName), propertySetter, converter);
        }

        /// <summary>
        /// Shape and OID mappings need no field name, so they go straight to the inner mapper
        /// without a lookup.
        /// </summary>
        public void MapShape<TValue>(Action<T, TValue> propertySetter)
            where TValue : class, IGeometry
        {
            m_internalMapper.MapShape(propertySetter);
        }

        public void MapShape<TValue>(Action<T, TValue> propertySetter, ISpatialReference projectionSpatialReference)
            where TValue : class, IGeometry
        {
            m_internalMapper.MapShape(propertySetter, projectionSpatialReference);
        }

        public void MapOid(Action<T, int> propertySetter)
        {
            m_internalMapper.MapOid(propertySetter);
        }

        public void TransferMappedValues(IRowBuffer buffer, T instance)
        {
            m_internalMapper.TransferMappedValues(buffer, instance);
        }
    }
}
