/*
 * Caches group-edited objects for one element, keyed by OID. Two flags record whether the
 * selection or the whole table has already been loaded, and the loader reads these flags to skip
 * repeated work.
 */
namespace FOG.Project.Objects.GroupEditing
{
    using System.Collections.Generic;
    using FOG.Common;
    using FOG.Interfaces;

    internal class FogElementGroupEditingContent
    {
        public FogElementGroupEditingContent()
        {
            ObjectsByOid = new Dictionary<int, IFogGroupEditedObject>();
        }

        public bool IsAllDataLoaded { get; set; }

        public bool IsSelectionLoaded { get; set; }

        private IDictionary<int, IFogGroupEditedObject> ObjectsByOid { get; set; }

        public IEnumerable<IFogGroupEditedObject> Objects
        {
            get
            {
                if (ObjectsByOid == null) return null;
                return ObjectsByOid.Values;
            }
        }

        public void Add(IFogGroupEditedObject groupEditedObject)
        {
            // Dictionary.Add throws on a duplicate OID, so callers check ContainsOid first, as the
            // loader does.
            ObjectsByOid.Add(groupEditedObject.OID, groupEditedObject);
        }

        public IFogGroupEditedObject this[int oid]
        {
            get
            {
                IFogGroupEditedObject groupEditedObject;
                // An unknown OID returns null instead of throwing.
                ObjectsByOid.TryGetValue(oid, out groupEditedObject);
                return groupEditedObject;
            }
        }

        public bool ContainsOid(int oid)
        {
            return ObjectsByOid.ContainsKey(oid);
        }
    }
}
