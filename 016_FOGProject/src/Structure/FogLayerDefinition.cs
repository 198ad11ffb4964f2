/*
 * Builds a layer's definition expression from two sources, a set of named query fragments and a
 * set of object IDs. Every public mutator changes one source and then calls UpdateRealQuery, which
 * rebuilds the whole expression and writes it to the element's feature layer. A fragment is
 * replaced by name, so callers can overwrite or withdraw their own condition without touching the
 * others.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Structure {
    public class FogLayerDefinition : IFogLayerDefinition {
        private readonly IFogElement m_element;
        private readonly Dictionary<string, string> m_queriesByName =
            new Dictionary<string, string>();
        private readonly HashSet<int> m_oidForFilter = new HashSet<int>();

        public FogLayerDefinition(IFogElement element) {
            if (element == null)
                throw new System.ArgumentNullException("element");
            m_element = element;
        }

        public void SetOrAddQuery(string name, string query) {
            if (name == null)
                throw new System.ArgumentNullException("name");
            if (query == null)
                throw new System.ArgumentNullException("query");
            // The indexer overwrites an existing entry, so a second call with the same name
            // replaces that condition rather than adding another.
            m_queriesByName[name] = query;
            UpdateRealQuery();
        }

        public void RemoveQueryIfAny(string name) {
            if (name == null)
                throw new System.ArgumentNullException("name");
            m_queriesByName.Remove(name);
            UpdateRealQuery();
        }

        public void AddOidForFilterIfRequired(int oid) {
            if (!m_oidForFilter.Contains(oid))
                m_oidForFilter.Add(oid);
            // The expression is rebuilt even when the OID was already present.
            UpdateRealQuery();
        }

        public void RemoveOidFromFilter(int oid) {
            m_oidForFilter.Remove(oid);
            UpdateRealQuery();
        }

        private void UpdateRealQuery() {
            IFeatureLayer flayer = m_element.ESRIFeatureLayer;
            // With no feature layer, nothing is applied, but the stored queries and OIDs are kept
            // and applied on the next change once a layer exists.
            if (flayer == null)
                return;
            string definitionQuery = ToDefinitionQuery();
            ((IFeatureLayerDefinition)flayer).DefinitionExpression = definitionQuery;
        }

        /// <summary>
        /// Example: one query "A" and the OIDs {5} give And("A", OID field = 5), and with both
        /// sources empty the result is an empty string.
        /// </summary>
        private string ToDefinitionQuery() {
            string queriesUnion = QueryCollectionToDefinitionQuery();
            string oidListDefinitionQuery = OidListToDefinitionQuery();
            if (string.IsNullOrEmpty(queriesUnion))
                return oidListDefinitionQuery;
            if (string.IsNullOrEmpty(oidListDefinitionQuery))
                return queriesUnion;
            return FogQueryConstructor.And(queriesUnion, 
                                           oidListDefinitionQuery);
        }

        private string QueryCollectionToDefinitionQuery() {
            if (m_queriesByName.Count == 0)
                return string.Empty;
            if (m_queriesByName.Count == 1)
                return m_queriesByName.Values.First();
            return FogQueryConstructor.And(m_queriesByName.Values);
        }

        private string OidListToDefinitionQuery() {
            if (m_oidForFilter.Count == 0)
                return string.Empty;
            // A single OID becomes a plain equality on the table's OID field, and two or more go
            // to OidInList; HashSet order is unspecified.
            if (m_oidForFilter.Count == 1)
                return
                    FogQueryConstructor.FieldEquals(
                        m_element.ESRITable.OIDFieldName,
                        m_oidForFilter.First());
            return FogQueryConstructor.OidInList(m_element, m_oidForFilter);
        }
    }
}
