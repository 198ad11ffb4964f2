/*
 * Holds, for one target Fog element, the field associations for each external table name, plus
 * special values for each Fog field. GetAppropriateTableNameIndex picks which of several candidate
 * external tables best matches the target. MapFields fills a target-to-source field name map and
 * reports unmapped required fields and spatial reference mismatches. IsEqual checks whether an
 * external table has exactly the target's schema, field by field in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project
{
    public class TableAssociations : ITableAssociations
    {
        #region Fields (3)

        /// <summary>
        /// Keyed by external table name; the indexer reads it with fallback rules.
        /// </summary>
        private readonly Dictionary<string, TableFieldAssociations> m_mainTables;
        /// <summary>
        /// Keyed by Fog field internal name. A value of type Information lets a required field
        /// count as satisfied in MapFields even when no source field matches.
        /// </summary>
        protected IDictionary<string, SpecialFieldValueBase> m_specialValues;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Constructor for new mapping. Will throw exception if test table is null
        /// </summary>
        /// <param name="targetTableName">Sting name of database</param>
        /// <param name="structure">FogStructure instance</param>
        public TableAssociations(string targetTableName, IFogStructure structure)
        {
            Structure = structure;
            // The target element is resolved once from the structure and never re-resolved.
            TargetElement = Structure[targetTableName];
            m_mainTables = new Dictionary<string, TableFieldAssociations>();
            m_specialValues = new Dictionary<string, SpecialFieldValueBase>();
        }
        #endregion Constructors

        #region Properties (6)
        private IFogStructure Structure { get; set; }
        public short ContentType { get; set; }
        /// <summary>
        /// An unknown name falls back to the first stored association. Only when nothing is stored
        /// yet is a new association created and stored under that name. For example, after "A" is
        /// registered, this["B"] returns A's associations and adds nothing.
        /// </summary>
        public TableFieldAssociations this[string tableName]
        {
            get
            {
                TableFieldAssociations res;
                if (!m_mainTables.TryGetValue(tableName, out res))
                {
                    if (m_mainTables.Count > 0)
                    {
                        res = m_mainTables.Values.First();
                    }
                    else
                    {
                        m_mainTables[tableName] = res = new TableFieldAssociations(TargetElement.InternalName, tableName, Structure);
                    }
                    
                }
                return res;
            }
            set
            {
                m_mainTables[tableName] = value;
            }
        }

        public IDictionary<string, SpecialFieldValueBase> SpecialValues
        {
            get { return m_specialValues; }
        }

        public IFogElement TargetElement { get; private set; }
        #endregion Properties

        #region Methods (7)

        // Public Methods (6)
        /// <summary>
        /// Returns Index of table name for import from list of table names.
        /// </summary>
        /// <param name="candidates">Candidate names sequence</param>
        /// <returns>Index of name for mapping</returns>
        public int GetAppropriateTableNameIndex(IList<string> candidates)
        {
            if (TargetElement != null)
            {
                int index;
                foreach (string name in m_mainTables.Keys)
                {
                    if((index = candidates.IndexOf(name))>-1)
                    {
                        return index;
                    }
                }

                if ((index = candidates.IndexOf(TargetElement.DBName)) > -1)
                {
                    return index;
                }

                foreach (var name in m_mainTables.Keys)
                {
                    for (int i = 0; i < candidates.Count; i++)
                    {
                        if (candidates[i].IndexOf(name, StringComparison.CurrentCultureIgnoreCase) > -1)
                        {
                            return i;
                        }
                    }
                }

                for (int i = 0; i < candidates.Count; i++)
                {
                    if ( candidates[i].IndexOf(TargetElement.InternalName, StringComparison.OrdinalIgnoreCase) > -1 ||
                         candidates[i].IndexOf(TargetElement.DBName, StringComparison.CurrentCultureIgnoreCase) > -1)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        public MappingResult MapFields(ITable extTable, IDictionary<string, string> map)
        {
            // The associations are fetched by the external table's dataset name and may be another
            // table's through the indexer's fallback.
            TableFieldAssociations assocByTable = this[((IDataset)extTable).Name];

            // Source candidates are the editable, non-geometry fields of the external table, in
            // field order; the index returned by GetAppropriateFieldIndex refers to this list.
            List<string> candidates = new List<string>();
            if (extTable != null)
            {
                IFields fs = extTable.Fields;
                for (int i = 0; i < fs.FieldCount; i++)
                {
                    IField esriField = fs.get_Field(i);
                    if (esriField.Editable && esriField.Type != esriFieldType.esriFieldTypeGeometry)
                        candidates.Add(esriField.Name);
                }
                CommonUtils.ReleaseComObject(fs);
            }

            // The caller's map is cleared and rebuilt. Every visible, editable, non-geometry
            // target field gets an entry, with null when no source matched.
            map.Clear();

            bool allFine = true;
            
            foreach(IFogField fogField in TargetElement.Fields)
            {
                var esriField = fogField.ESRIField;
                if (!fogField.IsInvisible &&  esriField != null && esriField.Editable && esriField.Type != esriFieldType.esriFieldTypeGeometry)
				{
                    string fogTarget = esriField.Name;
                    string fogFieldName = fogField.InternalName;
                    string sourceName = null;

                    FieldDataConverter fieldRules = assocByTable[fogFieldName];
                    int candidateIndex = fieldRules.GetAppropriateFieldIndex(candidates);
                    if (candidateIndex > -1)
                    {
                        sourceName = candidates[candidateIndex];
                    }
                    // Once allFine turns false it stays false. A required field without a source
                    // is tolerated only when an Information-type special value is registered for
                    // it.
                    if (allFine && string.IsNullOrEmpty(sourceName) && fogField.IsRequired)
                    {
                        SpecialFieldValueBase sValue;
                        if (!(SpecialValues.TryGetValue(fogFieldName, out sValue) && sValue.FieldType == SpecialFieldValueType.Information))
                            allFine = false;
                    }
                    // The map key is the target's ESRI field name, while the rules were looked up
                    // by the Fog internal name.
                    map[fogTarget] = sourceName;
                }
            }

            bool sameSystem = true;

            // Only feature classes are checked for spatial reference; plain tables count as
            // compatible.
            if (extTable is IFeatureClass)
            {
                sameSystem = AreGeometrySystemsCompatible(TargetElement.ESRISpatialReference, GdbUtils.GetSpatialReference(extTable as IFeatureClass));
            }

            if (sameSystem && allFine)
                return MappingResult.NoErrors;

            // Failures are combined as flags; for example, both problems give
            // NotAllRequiredFieldsMapped | SpatialReferencesInconsistency.
            MappingResult result = 0;
            if (!allFine)
                result |= MappingResult.NotAllRequiredFieldsMapped;
            if (!sameSystem)
                result |= MappingResult.SpatialReferencesInconsistency;
            return result;
        }

        /// <summary>
        /// Systems are compatible when GeometryUtils says so. They are also compatible when both
        /// are geographic and their Datum objects compare equal with ==.
        /// </summary>
        private bool AreGeometrySystemsCompatible(ISpatialReference firstSystem, ISpatialReference secondSystem)
        {
            if (GeometryUtils.AreCoordinateSystemsCompatible(firstSystem, secondSystem))
                return true;
            
            if (firstSystem is IGeographicCoordinateSystem && secondSystem is IGeographicCoordinateSystem &&
                (((IGeographicCoordinateSystem)firstSystem).Datum == ((IGeographicCoordinateSystem)secondSystem).Datum))
                return true;
            
            return false;
        }

       

        /// <summary>
        /// The first registration for a table name wins; later calls with the same name are
        /// ignored.
        /// </summary>
        public void AddMainTable(string tableName, TableFieldAssociations fieldRules)
        {
            if (!m_mainTables.ContainsKey(tableName))
                m_mainTables.Add(tableName, fieldRules);
        }

        /// <summary>
        /// Uses Add on the Dictionary created in the constructor, so a second value for the same
        /// Fog field name throws.
        /// </summary>
        public void AddSpecialValue(String fogFieldName, SpecialFieldValueBase defaultValue)
        {
            SpecialValues.Add(fogFieldName, defaultValue);
        }

        /// <summary>
        /// True only when both are feature classes with the same shape field name and shape type,
        /// or both are plain tables. The field counts must also match, and each field at the same
        /// position must have the same name and type, plus the same length for strings. The same
        /// fields in a different order give false.
        /// </summary>
        public bool IsEqual(ITable table)
        {
            ITable thisTable = TargetElement.ESRITable;

            if (TargetElement.IsFeatureClass)
            {
                IFeatureClass fClass = table as IFeatureClass;
                if (fClass == null || fClass.ShapeFieldName != TargetElement.ESRIFeatureClass.ShapeFieldName || fClass.ShapeType != TargetElement.ESRIFeatureClass.ShapeType)
                    return false;
            }
            else if (table is IFeatureClass)
                return false;

            if (table.Fields.FieldCount != thisTable.Fields.FieldCount)
                return false;

            for (int i = 0; i < table.Fields.FieldCount; i++)
            {
                IField fld1 = table.Fields.get_Field(i);
                IField fld2 = thisTable.Fields.get_Field(i);
                if (fld1.Name != fld2.Name || fld1.Type != fld2.Type ||
                    (fld1.Type == esriFieldType.esriFieldTypeString && fld1.Length != fld2.Length))
                    return false;
                }
            return true;
        }
        #endregion Methods
    }
}
