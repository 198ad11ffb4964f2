/*
 * Builds the text of one bracketed, column-aligned section of a simulation input file from the
 * rows of geodatabase tables, plus a list type for filtering junction demands. Each
 * FOGEpanetInpField describes one output column: its alias, its width, an optional multiplier and
 * the table and field names that feed it. GetSectionText first calls CreateQueryFilter, which
 * turns the columns into a per-table map from field name to column index and builds one query
 * filter per table. GetTableValues then reads each table's rows as strings: the main table creates
 * one row per ID, and every other table only fills columns of rows that already exist, through
 * UpdateRows. Subclasses pass their columns to the base constructor and may add QueryFilterData
 * entries before GetSectionText runs.
 */
using System;
using System.Text;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet {

    /// <summary>
    /// Forwards every IList member to the inner list and adds filtering indexers and distinct-value
    /// properties. Filters compare strings with case-sensitive ==, but the distinct properties
    /// ignore case, so "Zone1" and "zone1" count as one zone while a filter for "Zone1" skips
    /// "zone1".
    /// </summary>
    internal sealed class JunctionDemandCollection : IList<JunctionDemand> {

        private readonly List<JunctionDemand> m_demands;

        /// <summary>
        /// Only presizes the inner list; the filtering indexers use it because a filtered result
        /// can never hold more items than its source.
        /// </summary>
        private JunctionDemandCollection(int capacity) {
            this.m_demands = new List<JunctionDemand>(capacity);
        }

        public JunctionDemandCollection() {
            this.m_demands = new List<JunctionDemand>();
        }

        /// <summary>
        /// The List constructor copies the sequence, so later changes to the source sequence do not
        /// show up in this collection.
        /// </summary>
        public JunctionDemandCollection(IEnumerable<JunctionDemand> junctionDemands) {
            if(junctionDemands != null) {
                this.m_demands = new List<JunctionDemand>(junctionDemands);
            } else {
                new ArgumentNullException();
            }
        }

        /// <summary>
        /// Builds a new collection of the demands whose JunctionID equals the key. When nothing
        /// matches, the result is empty rather than null.
        /// </summary>
        public JunctionDemandCollection this[string demandNodeID] {
            get {
                if(demandNodeID == null) {
                    new ArgumentNullException("demandNodeID");
                }
                JunctionDemandCollection junctionDemands = new JunctionDemandCollection();
                for(int demandIndex = 0; demandIndex < this.m_demands.Count; demandIndex++) {
                    if(this.m_demands[demandIndex].JunctionID == demandNodeID) {
                        junctionDemands.Add(this.m_demands[demandIndex]);
                    }
                }
                return junctionDemands;
            }
        }

        /// <summary>
        /// All three keys must match at once; for ("J1", "Z1", "Domestic") only demands of junction
        /// J1 in zone Z1 with type Domestic are kept.
        /// </summary>
        public JunctionDemandCollection this[string demandID, string demandZoneID, string demandType] {
            get {
                if(demandID == null) {
                    new ArgumentNullException("demandID");
                } else if(demandZoneID == null) {
                    new ArgumentNullException("demandZoneID");
                } else if(demandType == null) {
                    new ArgumentNullException("demandType");
                }
                JunctionDemandCollection junctionDemands = new JunctionDemandCollection(this.m_demands.Count);
                for(int demandIndex = 0; demandIndex < this.m_demands.Count; demandIndex++) {
                    JunctionDemand junctionDemand = this.m_demands[demandIndex];
                    if(junctionDemand.JunctionID == demandID && junctionDemand.DemandZoneID == demandZoneID && junctionDemand.DemandType == demandType) {
                        junctionDemands.Add(junctionDemand);
                    }
                }
                return junctionDemands;
            }
        }

        /// <summary>
        /// Same as the three-key indexer without the junction test, so it gathers the demands of
        /// every junction that have one type in one zone.
        /// </summary>
        public JunctionDemandCollection this[string demandZoneID, string demandType] {
            get {
                if(demandZoneID == null) {
                    new ArgumentNullException("demandZoneID");
                } else if(demandType == null) {
                    new ArgumentNullException("demandType");
                }
                JunctionDemandCollection junctionDemands = new JunctionDemandCollection(this.m_demands.Count);
                for(int demandIndex = 0; demandIndex < this.m_demands.Count; demandIndex++) {
                    JunctionDemand junctionDemand = this.m_demands[demandIndex];
                    if(junctionDemand.DemandZoneID == demandZoneID && junctionDemand.DemandType == demandType) {
                        junctionDemands.Add(junctionDemand);
                    }
                }
                return junctionDemands;
            }
        }

        /// <summary>
        /// The dictionary serves as a set and its values are always null. Empty or null types are
        /// skipped, and because the comparer ignores case, "Domestic" followed by "DOMESTIC" yields
        /// only "Domestic". Each call scans all demands and returns a new list.
        /// </summary>
        public IList<string> AllUniqueDemandTypes {
            get {
                Dictionary<string, string> uniqueIDs = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                for(int demandIndex = 0; demandIndex < this.m_demands.Count; demandIndex++) {
                    JunctionDemand junctionDemand = this.m_demands[demandIndex];
                    if(!string.IsNullOrEmpty(junctionDemand.DemandType) && !uniqueIDs.ContainsKey(junctionDemand.DemandType)) {
                        uniqueIDs.Add(junctionDemand.DemandType, null);
                    }
                }
                return new List<string>(uniqueIDs.Keys);
            }
        }

        /// <summary>
        /// Same scheme as AllUniqueDemandTypes, applied to JunctionID.
        /// </summary>
        public IList<string> AllUniqueDemandIDs {
            get {
                Dictionary<string, string> uniqueIDs = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                for(int demandIndex = 0; demandIndex < this.m_demands.Count; demandIndex++) {
                    JunctionDemand junctionDemand = this.m_demands[demandIndex];
                    if(!string.IsNullOrEmpty(junctionDemand.JunctionID) && !uniqueIDs.ContainsKey(junctionDemand.JunctionID)) {
                        uniqueIDs.Add(junctionDemand.JunctionID, null);
                    }
                }
                return new List<string>(uniqueIDs.Keys);
            }
        }

        /// <summary>
        /// Same scheme as AllUniqueDemandTypes, applied to DemandZoneID.
        /// </summary>
        public IList<string> AllUniqueDemandZoneIDs {
            get {
                Dictionary<string, string> uniqueIDs = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                for(int demandIndex = 0; demandIndex < this.m_demands.Count; demandIndex++) {
                    JunctionDemand junctionDemand = this.m_demands[demandIndex];
                    if(!string.IsNullOrEmpty(junctionDemand.DemandZoneID) && !uniqueIDs.ContainsKey(junctionDemand.DemandZoneID)) {
                        uniqueIDs.Add(junctionDemand.DemandZoneID, null);
                    }
                }
                return new List<string>(uniqueIDs.Keys);
            }
        }

        /// <summary>
        /// Returns a new collection and changes neither input. It starts from a copy of this
        /// collection and appends each item of the other that Contains does not already find. For
        /// this [A, B] and other [B, C, C] the result is [A, B, C]; duplicates already present in
        /// this collection stay. A null or empty argument yields a plain copy.
        /// </summary>
        public JunctionDemandCollection MergeJunctionDemandCollections(JunctionDemandCollection additionalDemandCollection) {
            JunctionDemandCollection finalJunctionDemandCollection = new JunctionDemandCollection(this.m_demands);
            if(additionalDemandCollection != null && additionalDemandCollection.Count > 0) {
                foreach(JunctionDemand junctionDemand in additionalDemandCollection) {
                    if(!finalJunctionDemandCollection.Contains(junctionDemand)) {
                        finalJunctionDemandCollection.Add(junctionDemand);
                    }
                }
            }
            return finalJunctionDemandCollection;
        }

        #region IList<JunctionDemand> Members

        public int IndexOf(JunctionDemand item) {
            return this.m_demands.IndexOf(item);
        }

        public void Insert(int index, JunctionDemand item) {
            this.m_demands.Insert(index, item);
        }

        public void RemoveAt(int index) {
            this.m_demands.RemoveAt(index);
        }

        public JunctionDemand this[int index] {
            get {
                return this.m_demands[index];
            }
            set {
                this.m_demands[index] = value;
            }
        }

        #endregion

        #region ICollection<JunctionDemand> Members

        public void Add(JunctionDemand item) {
            this.m_demands.Add(item);
        }

        public void Clear() {
            this.m_demands.Clear();
        }

        public bool Contains(JunctionDemand item) {
            return this.m_demands.Contains(item);
        }

        public void CopyTo(JunctionDemand[] array, int arrayIndex) {
            this.m_demands.CopyTo(array, arrayIndex);
        }

        public int Count {
            get {
                return this.m_demands.Count;
            }
        }

        /// <summary>
        /// Always false, because every mutator passes straight through to the inner list.
        /// </summary>
        public bool IsReadOnly {
            get {
                return false;
            }
        }

        public bool Remove(JunctionDemand item) {
            return this.m_demands.Remove(item);
        }

        #endregion

        #region IEnumerable<JunctionDemand> Members

        public IEnumerator<JunctionDemand> GetEnumerator() {
            return this.m_demands.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Describes one output column of a section and where its values come from.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Name = {Alias} | Length = {Length}")]
    internal sealed class FOGEpanetInpField {

        /// <summary>
        /// Each params item must be a boxed KeyValuePair&lt;string, string&gt; of table name and
        /// field name; any other type fails the cast. Pairs with an empty key or value are skipped,
        /// and fields of the same table collect under one key in order. For example, (Junctions,
        /// Elev), (Junctions, Z) and (Nodes, H) give {Junctions: [Elev, Z], Nodes: [H]}. A null
        /// name becomes an empty alias.
        /// </summary>
        public FOGEpanetInpField(string inpName, int length, params object[] fogTableAndFieldNamesPairs) {
            this.Alias = inpName ?? string.Empty;
            this.Length = length;
            this.FOGTableFieldsNames = new Dictionary<string, IList<string>>(StringComparer.Ordinal);
            foreach(object o in fogTableAndFieldNamesPairs) {
                KeyValuePair<string, string> pair = (KeyValuePair<string, string>)o;
                string key = pair.Key;
                string value = pair.Value;
                if(!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value)) {
                    IList<string> subFields;
                    if(!this.FOGTableFieldsNames.TryGetValue(key, out subFields)) {
                        this.FOGTableFieldsNames[key] = (subFields = new List<string>());
                    }
                    subFields.Add(value);
                }
            }
        }

        /// <summary>
        /// Adds a multiplier that GetTableValues passes to ConvertToString for numeric values; null
        /// means no scaling. Passing a double? as the third argument selects this overload.
        /// </summary>
        public FOGEpanetInpField(string inpName, int length, double? factor, params object[] fogTableAndFieldNamesPairs)
            : this(inpName, length, fogTableAndFieldNamesPairs) {
            this.Factor = factor;
        }

        public string Alias {
            get;
            private set;
        }

        /// <summary>
        /// A positive value is a fixed width: values are padded and cut to it. A negative value
        /// gives a 20-character caption column, and a zero value is left out of the caption. In
        /// rows, both negative and zero columns are written as "Alias value", and only when the
        /// value is not empty.
        /// </summary>
        public int Length {
            get;
            private set;
        }

        public double? Factor {
            get;
            private set;
        }

        /// <summary>
        /// Table name mapped to the field names feeding this column; the comparer is ordinal, so
        /// table names are case-sensitive.
        /// </summary>
        public IDictionary<string, IList<string>> FOGTableFieldsNames {
            get;
            private set;
        }
    }

    /// <summary>
    /// Holds the column list and the per-table maps that GetSectionText builds and reads while
    /// producing one section.
    /// </summary>
    internal abstract class ExportedSection {

        /// <summary>
        /// Extra per-table query settings: a where clause and fields to read that have no output
        /// column of their own.
        /// </summary>
        protected sealed class QueryFilterData {

            /// <summary>
            /// A null where clause is stored as empty. A null literal passed for subFields arrives
            /// as a null array, as in the title section, and becomes an empty list.
            /// </summary>
            public QueryFilterData(string fogTableName, string whereClause = null, params string[] subFields) {
                this.FogTableName = fogTableName;
                this.WhereClause = whereClause ?? string.Empty;
                this.AdditionalSubFOGFieldNames = subFields != null ? new List<string>(subFields) : new List<string>();
            }

            #region Properties

            public string FogTableName {
                get;
                private set;
            }

            public string WhereClause {
                get;
                private set;
            }

            public IList<string> AdditionalSubFOGFieldNames {
                get;
                private set;
            }

            #endregion

            /// <summary>
            /// Maps each extra field name to its ESRI name through the element and drops names
            /// without an ESRI counterpart and repeats. For example, [A, B, A] mapping to [X, "",
            /// X] gives "X". Returns an empty string when the element is null.
            /// </summary>
            public string GetAdditionalSubFields(IFogElement element) {
                string subFields = string.Empty;
                if (this.AdditionalSubFOGFieldNames != null && element != null) {
                    Dictionary<string, object> subESRIFields = new Dictionary<string, object>();
                    foreach(string subFOGName in this.AdditionalSubFOGFieldNames) {
                        string subESRIName = element.Fields.FindESRIName(subFOGName);
                        if(!string.IsNullOrEmpty(subESRIName) && !subESRIFields.ContainsKey(subESRIName)) {
                            subESRIFields.Add(subESRIName, null);
                        }
                    }
                    string[] nonEmptyFields = new string[subESRIFields.Count];
                    subESRIFields.Keys.CopyTo(nonEmptyFields, 0);
                    subFields = string.Join(",", nonEmptyFields);
                }
                return subFields;
            }
        }

        /// <summary>
        /// Ordered output columns; a column's position is its index in every row array. It stays
        /// null when the constructor gets null fields, and GetSectionText then marks the section
        /// empty.
        /// </summary>
        protected List<FOGEpanetInpField> m_inpFields;

        /// <summary>
        /// Table name mapped to (field name -&gt; column index), with -1 for extra fields that are
        /// read but fill no column. CreateQueryFilter fills it and uses ContainsKey checks, so a
        /// repeated call adds nothing for entries already present.
        /// </summary>
        protected Dictionary<string, IDictionary<string, int>> m_tableFOGFieldNames = new Dictionary<string, IDictionary<string, int>>();
        /// <summary>
        /// Optional where clause and extra fields per table; subclasses must fill this before
        /// GetSectionText, because CreateQueryFilter reads it.
        /// </summary>
        protected Dictionary<string, QueryFilterData> m_queryFiltersData = new Dictionary<string, QueryFilterData>();
        /// <summary>
        /// One query filter per table; the first filter built for a table is kept.
        /// </summary>
        protected Dictionary<string, IQueryFilter> m_queryFilters = new Dictionary<string, IQueryFilter>();

        protected ICalveNia m_calveNia;
        protected ApplicationContext m_appContext;

        /// <summary>
        /// calveNia must not be null, because its configuration is read here. The caption is
        /// written by default.
        /// </summary>
        protected ExportedSection(ICalveNia calveNia, InputSections sectionType, string mainTableName, params FOGEpanetInpField[] fields) {
            this.SectionType = sectionType;
            this.WriteSectionCaption = true;
            this.m_calveNia = calveNia;
            this.MainTableName = mainTableName;
            this.m_appContext = new ApplicationContext(calveNia.ConfigurationManager.Application);
            if(fields != null) {
                this.m_inpFields = new List<FOGEpanetInpField>(fields);
            }
        }

        #region Properties

        public InputSections SectionType {
            get;
            private set;
        }

        /// <summary>
        /// Looks up the section name for the type, wraps it in brackets and upper-cases the whole
        /// string, so a name "Title" becomes "[TITLE]".
        /// </summary>
        public string SectionTitle {
            get {
                return string.Format("[{0}]", EpanetInpFileUtils.InputSectionNames.GetByTypeSynonym(this.SectionType)).ToUpper();
            }
        }

        /// <summary>
        /// Produces two comment lines that start with ';', joined by CRLF: the aliases padded to
        /// their widths, and dashes of the same widths, each ending in a tab. Columns ("ID", 5) and
        /// ("Elev", -1) give ";ID   \tElev" followed by 16 spaces and a tab, then ";-----\t" with
        /// 20 dashes and a tab.
        /// </summary>
        public string SectionCaption {
            get {
                string structRow = ";";
                string limitsRow = ";";
                for(int i = 0; i != this.m_inpFields.Count; i++) {
                    FOGEpanetInpField @field = this.m_inpFields[i];
                    if(@field.Length > 0) {
                        structRow = structRow + @field.Alias.PadRight(@field.Length) + "\t";
                        limitsRow = limitsRow + string.Empty.PadRight(@field.Length, '-') + "\t";
                    } else if(@field.Length < 0) {
                        structRow = structRow + @field.Alias.PadRight(20) + "\t";
                        limitsRow = limitsRow + string.Empty.PadRight(20, '-') + "\t";
                    }
                }
                return structRow + "\r\n" + limitsRow;
            }
        }

        /// <summary>
        /// Set true by the base constructor; the title section turns it off.
        /// </summary>
        public bool WriteSectionCaption {
            get;
            protected set;
        }

        /// <summary>
        /// Set true only by GetSectionText, when the section has no columns; nothing here resets it
        /// to false.
        /// </summary>
        public bool IsEmptySection {
            get;
            protected set;
        }

        /// <summary>
        /// Marker text that closes the whole file.
        /// </summary>
        public static string EndOfFileText {
            get {
                return "[END]";
            }
        }

        protected string EveryRowCommentTemplate {
            get;
            set;
        }

        protected bool UseEmptyStringBetweenRows {
            get;
            set;
        }

        protected string MainTableName {
            get;
            private set;
        }

        public IDictionary<string, Pattern> Patterns {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Calls CreateQueryFilter first, because GetTableValues needs the field maps and filters
        /// it builds. The main table creates the rows and the other tables only update rows that
        /// already exist. Tables are added to the map in the order the columns name them, so the
        /// main table must be named by a column earlier than the other tables, or their values find
        /// no row to fill.
        /// </summary>
        public virtual string GetSectionText() {
            StringBuilder sectionText = new StringBuilder();
            try {
                this.CreateQueryFilter();
                if(this.m_inpFields != null) {
                    Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
                    foreach(KeyValuePair<string, IDictionary<string, int>> pair in this.m_tableFOGFieldNames) {
                        var tableValues = this.GetTableValues(pair.Key);
                        if(pair.Key != this.MainTableName) {
                            this.UpdateRows(pair.Key, rows, tableValues);
                        } else {
                            // The row key comes from the field named after the table plus "ID";
                            // for table "Junctions" it is "JunctionsID".
                            string tableID = pair.Key + "ID";
                            for(int index = 0; index < tableValues.Count; index++) {
                                var valueKVPs = tableValues[index];
                                string[] values = new string[this.m_inpFields.Count];
                                string rowID = string.Empty;
                                foreach(var fieldsKVP in pair.Value) {
                                    string fieldName = fieldsKVP.Key;
                                    if(valueKVPs.ContainsKey(fieldName)) {
                                        if(fieldName == tableID){
                                            rowID = valueKVPs[fieldName];
                                        }
                                        // Skips -1 extra fields and any index outside the row. The
                                        // null test keeps the first value for a column that
                                        // several fields feed.
                                        if(fieldsKVP.Value > -1 && fieldsKVP.Value < values.Length && values[fieldsKVP.Value] == null) {
                                            values[fieldsKVP.Value] = valueKVPs[fieldName];
                                        }
                                    }
                                }
                                // Only the first row per ID is kept. A row that lacks the ID field
                                // keeps the empty key, so only the first such row survives.
                                if(rowID != null && !rows.ContainsKey(rowID)){
                                    rows.Add(rowID, values);
                                }
                            }
                        }
                    }
                    // Every row starts with a space. A fixed-width column is padded and then cut
                    // to its width and followed by a tab; with width 5, "J1" becomes "J1   \t" and
                    // "J12345678" becomes "J1234\t".
                    foreach(KeyValuePair<string, string[]> pair in rows) {
                        string[] rowValues = pair.Value;
                        for(int i = 0; i != rowValues.Length; i++) {
                            int fieldLength = this.m_inpFields.Count > i ? this.m_inpFields[i].Length : 0;
                            string value = rowValues[i] ?? string.Empty;
                            if(i == 0) {
                                sectionText.Append(" ");
                            }
                            if(fieldLength > 0) {
                                sectionText.AppendFormat("{0}\t", value.PadRight(fieldLength).Substring(0, fieldLength));
                            } else if(!string.IsNullOrEmpty(value)) {
                                sectionText.AppendFormat("{0} {1}\t", this.m_inpFields[i].Alias, value);
                            }
                        }
                        sectionText.AppendLine();
                    }
                } else {
                    this.IsEmptySection = true;
                }
            } catch(Exception) {
                throw;
            }
            return sectionText.ToString();
        }

        /// <summary>
        /// For each row of a table other than the main one, the first field that maps to no column
        /// (index -1) supplies the node ID; a later unmapped field is used only while the ID is
        /// still empty. Mapped fields are gathered by column index, and the first value per column
        /// wins. They then overwrite those columns of the row with that ID, even with empty
        /// strings. Unknown IDs are dropped, and later rows with an ID already used are ignored.
        /// </summary>
        protected virtual void UpdateRows(string tableName, IDictionary<string, string[]> inpRows, IList<IDictionary<string, string>> tableValues) {
            if(inpRows != null && tableValues != null) {
                //different node FOGIDs, for example, junctions and reservoirs have equal values
                List<string> usedNodeIDs = new List<string>();
                foreach(IDictionary<string, string> rowKVPs in tableValues) {
                    string nodeID = null;
                    Dictionary<int, string> subFieldsValues = new Dictionary<int, string>();
                    foreach(KeyValuePair<string, string> rowKVP in rowKVPs) {
                        int index = this.GetInpFieldIndex(tableName, rowKVP.Key);
                        if(index < 0 && string.IsNullOrEmpty(nodeID)) {
                            nodeID = rowKVP.Value;
                        } else if(index >= 0 && !subFieldsValues.ContainsKey(index)) {
                            subFieldsValues.Add(index, rowKVP.Value);
                        }
                    }
                    if(!string.IsNullOrEmpty(nodeID) && !usedNodeIDs.Contains(nodeID)) {
                        string[] values;
                        if(inpRows.TryGetValue(nodeID, out values)) {
                            usedNodeIDs.Add(nodeID);
                            foreach(var valueKVP in subFieldsValues) {
                                values[valueKVP.Key] = valueKVP.Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает индекс поля внутри коллекции выходных полей
        /// </summary>
        protected int GetInpFieldIndex(string tableName, string fieldName) {
            // The first column whose own table entry lists the field wins. Extra fields exist only
            // in the query maps, never in a column's table entry, so they return -1, and
            // UpdateRows relies on that to find the node ID.
            for(int index = 0; index < this.m_inpFields.Count; index++) {
                FOGEpanetInpField inpField = this.m_inpFields[index];
                IList<string> subFields;
                if(inpField.FOGTableFieldsNames.TryGetValue(tableName, out subFields) && subFields.Contains(fieldName)) {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Works in two passes. The first inverts the columns into per-table maps, where the first
        /// column to claim a field keeps it. The second builds one filter per table that the
        /// structure knows. A table named only in m_queryFiltersData and never by a column gets no
        /// map and is never queried.
        /// </summary>
        protected void CreateQueryFilter() {
            if(this.m_inpFields != null) {
                for(int index = 0; index != this.m_inpFields.Count; index++) {
                    FOGEpanetInpField field = this.m_inpFields[index];
                    if(field.FOGTableFieldsNames != null) {
                        foreach(KeyValuePair<string, IList<string>> tableField in field.FOGTableFieldsNames) {
                            string tableName = tableField.Key;
                            IList<string> subFields = tableField.Value;
                            if(!string.IsNullOrEmpty(tableName)) {
                                if(!this.m_tableFOGFieldNames.ContainsKey(tableName)) {
                                    this.m_tableFOGFieldNames.Add(tableName, new Dictionary<string, int>());
                                }
                                foreach(string subField in subFields) {
                                    if(!string.IsNullOrEmpty(subField) && !this.m_tableFOGFieldNames[tableName].ContainsKey(subField)) {
                                        this.m_tableFOGFieldNames[tableName].Add(subField, index);
                                    }
                                }
                            }
                            // Extra fields go in after the column fields with index -1, so they
                            // are read but fill no column.
                            if(tableName != null && this.m_queryFiltersData.ContainsKey(tableName)) {
                                IList<string> fogAdditionalSubFieldNames = this.m_queryFiltersData[tableName].AdditionalSubFOGFieldNames;
                                foreach(string subField in fogAdditionalSubFieldNames) {
                                    if(!this.m_tableFOGFieldNames[tableName].ContainsKey(subField)) {
                                        this.m_tableFOGFieldNames[tableName].Add(subField, -1);
                                    }
                                }
                            }
                        }
                    }
                }
                // Each field name is turned into its ESRI name, with empty and repeated names
                // dropped, and the names are joined with commas for the filter's field list. A
                // table missing from the structure gets no filter, and GetTableValues then returns
                // nothing for it.
                foreach(KeyValuePair<string, IDictionary<string,int>> pair in this.m_tableFOGFieldNames) {
                    string fogTableName = pair.Key;
                    IDictionary<string, int> fogFieldNameTypes = pair.Value;
                    IFogElement fogElement = this.m_calveNia.Structure[fogTableName];
                    if(fogElement != null) {
                        List<string> esriNonEmptyFields = new List<string>();
                        foreach(string fogField in fogFieldNameTypes.Keys) {
                            string esriField = fogElement.Fields.FindESRIName(fogField);
                            if(!string.IsNullOrEmpty(esriField) && !esriNonEmptyFields.Contains(esriField)) {
                                esriNonEmptyFields.Add(esriField);
                            }
                        }
                        string[] nonEmptyFields = new string[esriNonEmptyFields.Count];
                        esriNonEmptyFields.CopyTo(nonEmptyFields, 0);
                        string fields = string.Join(",", nonEmptyFields);
                        string whereClause = string.Empty;
                        QueryFilterData queryFilterData;
                        if(this.m_queryFiltersData.TryGetValue(fogTableName, out queryFilterData)) {
                            whereClause = queryFilterData.WhereClause;
                        }
                        IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(fields, whereClause);
                        if(!this.m_queryFilters.ContainsKey(fogTableName)) {
                            this.m_queryFilters.Add(fogTableName, queryFilter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Strings, int and Int16 use ToString. Double and float are multiplied by the factor and
        /// formatted with the invariant culture to at most six decimals; negative numbers use the
        /// first format section with a minus sign, and zero prints "0". For example, 0.0254 with
        /// factor 1000 gives "25.4", and 1.23456789 gives "1.234568". Any other type, including
        /// null, yields an empty string.
        /// </summary>
        protected virtual string ConvertToString(object value, double? factor = null) {
            if(value != null) {
                if(value is string || value is int || value is Int16) {
                    return value.ToString();
                }
                if(value is double || value is float) {
                    double result = Convert.ToDouble(value, System.Globalization.NumberFormatInfo.InvariantInfo);
                    if(factor != null) {
                        result *= factor.Value;
                    }
                    return result.ToString("0.######;;0", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads only tables that have both a field map and a non-null filter. Each row becomes a
        /// dictionary from field name to string, and fields the element does not know are skipped.
        /// The using block disposes the cursor even if reading fails. A table that fails any check
        /// yields an empty list.
        /// </summary>
        protected virtual IList<IDictionary<string, string>> GetTableValues(string fogTableName) {
            List<IDictionary<string, string>> values = new List<IDictionary<string, string>>();
            IDictionary<string, int> subFieldsToInpFieldsMapping;
            IQueryFilter queryFilter;
            if(!string.IsNullOrEmpty(fogTableName) && this.m_tableFOGFieldNames.TryGetValue(fogTableName, out subFieldsToInpFieldsMapping) &&
                this.m_queryFilters.TryGetValue(fogTableName, out queryFilter) && queryFilter != null) {
                IFogElement fogElement = this.m_calveNia.Structure[fogTableName];
                if(fogElement != null) {
                    using(FOGCursor cursor = FOGCursor.MakeSearchCursor(fogElement.ESRITable, queryFilter, true)) {
                        foreach(IRow row in cursor.Rows) {
                            IRowBuffer rowBuffer = row;
                            Dictionary<string, string> valuesRow = new Dictionary<string, string>();
                            foreach(KeyValuePair<string, int> subFieldInpField in subFieldsToInpFieldsMapping) {
                                IFogField subField = fogElement.Fields[subFieldInpField.Key];
                                if(subField != null) {
                                    object rowValue = GdbUtils.GetRowValue(rowBuffer, subField.ESRIIndex);
                                    // A domain field is written as the name that its domain gives
                                    // the stored value, not as the stored code.
                                    if(subField.IsDomain) {
                                        rowValue = GdbUtils.GetDomainNameByValue(rowValue, subField.ESRIDomain);
                                    }
                                    // Only a field mapped to a real column gets that column's
                                    // factor; -1 extra fields are never scaled.
                                    double? factor = subFieldInpField.Value > -1 && subFieldInpField.Value < this.m_inpFields.Count ?
                                        this.m_inpFields[subFieldInpField.Value].Factor : default(double?);
                                    string value = this.ConvertToString(rowValue, factor);
                                    if(!valuesRow.ContainsKey(subFieldInpField.Key)) {
                                        valuesRow.Add(subFieldInpField.Key, value);
                                    }
                                }
                            }
                            values.Add(valuesRow);
                        }
                    }
                }
            }
            return values;
        }
    }

    internal sealed class ExportedTitleSection : ExportedSection {

        /// <summary>
        /// Defines one 255-wide column fed by the simulation element's title field and turns off
        /// the caption. The field map holds only that field, so unless the title field is itself
        /// named as the element name followed by ID, the row key stays empty and only the first
        /// simulation row is written.
        /// </summary>
        public ExportedTitleSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Title, EpanetStructureConstants.Simulation.ELEMENT_NAME,
            new FOGEpanetInpField(null, 255, new object[] { new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.TITLE) })) {
            this.WriteSectionCaption = false;
            // Clearing first lets Add register the entry without failing on a key that is already
            // present; the entry has no where clause and no extra fields.
            this.m_queryFiltersData.Clear();
            this.m_queryFiltersData.Add(EpanetStructureConstants.Simulation.ELEMENT_NAME, new QueryFilterData(EpanetStructureConstants.Simulation.ELEMENT_NAME, null, null));
        }
    }
}
