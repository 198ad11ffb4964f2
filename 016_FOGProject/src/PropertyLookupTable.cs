/*
 * Describes a lookup table by table name, id field and lookup field, all fixed at construction.
 * The two-argument constructor uses the id field as the lookup field too.
 */
using FOG.Interfaces;

namespace FOG.Project {
    public class PropertyLookupTable : ILookupTableReference {

        public PropertyLookupTable(string tableName, string idFieldName) : this(tableName, idFieldName, idFieldName) { }
        
        public PropertyLookupTable(string tableName, string idFieldName, string lookupFieldName) {
            this.TableName = tableName;
            this.IdFieldName = idFieldName;
            this.LookupFieldName = lookupFieldName;
        }

        public string TableName { get; private set; }
        public string IdFieldName { get; private set; }
        public string LookupFieldName { get; private set; }
        
    }
}
