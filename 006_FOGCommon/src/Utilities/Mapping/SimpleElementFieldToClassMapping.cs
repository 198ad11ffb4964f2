using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Common.Utilities.Mapping
{
    /// <summary>
    /// Copies values of the Source element's fields, named by their internal names, into the
    /// properties of a class instance, and lists the ESRI names of the fields it reads so a query
    /// can fetch only those.
    /// </summary>
    public class SimpleElementFieldToClassMapping<T> where T : class
    {
        private readonly SimpleFieldToClassMapping<T> m_internalMapper = new SimpleFieldToClassMapping<T>();
        private readonly List<string> m_fieldNames = new List<string>();

        private IFogElement m_source;
        public IFogElement Source
        {
            get { return m_source; }
            set
            {
                m_source = value;
                m_internalMapper.Source = ((IFogDataLayerSet)m_source).ESRITable;
            }
        }

        public void MapClassProperty<TValue>(string internalFieldName, Action<T, TValue> propertySetter)
            where TValue : class
        {
            string fieldName = ((IDbSetFields)Source.Fields).FindESRIName(internalFieldName);
            m_internalMapper.Map(fieldName, propertySetter);
            m_fieldNames.Add(fieldName);
        }

        public void MapOidProperty(Action<T, int> propertySetter)
        {
            m_internalMapper.MapOid(propertySetter);
            m_fieldNames.Add(((IFogDataLayerSet)Source).ESRITable.OIDFieldName);
        }

        /// <summary>
        /// ESRI names of the mapped fields, in the order they were mapped.
        /// </summary>
        public IEnumerable<string> GetFieldNamesInvolved()
        {
            return m_fieldNames;
        }

        public void TransferMappedValues(IRowBuffer buffer, T instance)
        {
            m_internalMapper.TransferMappedValues(buffer, instance);
        }
    }
}
