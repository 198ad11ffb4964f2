/*
 * Identifies one object inside a group by OID, ID or both, resolves it through the parent group,
 * and compares names by group and identity.
 */
using FOG.Interfaces;
using System.Diagnostics;

namespace FOG.Project
{
    [DebuggerDisplay("OID: {OID} | ID: {!string.IsNullOrEmpty(ID) ? ID : \"empty\"}")]
    public class FOGObjectName : IFOGObjectName
    {
        public FOGObjectName(string id, int oid, IFogObjectGroup parentGroup)
        {
            ID = id;
            OID = oid;
            ParentGroup = parentGroup;
        }
        public int OID { get; set; }
        public string ID { get; set; }
        public IFogObjectGroup ParentGroup { get; private set; }

        /// <summary>
        /// Возвращает объект по OID. Если OID = -1, возвращает по ID
        /// </summary>
        /// <returns></returns>
        public IFogObject GetObject()
        {
            // Any negative OID, not just -1, selects lookup by ID; without a parent group the
            // result is null.
            return ParentGroup != null
                ? OID < 0 ? ParentGroup.GetObject(ID) : ParentGroup.GetObject(OID)
                : null;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is IFOGObjectName))
            {
                return false;
            }
            var item = (IFOGObjectName) obj;
            // Two names are equal when their group names match and either a non-negative OID or a
            // non-empty ID matches; for example, OID -1 with ID "A" equals OID 5 with ID "A" in
            // the same group.
            return (item.ParentGroup == null ? null : item.ParentGroup.GroupName) ==
                   (this.ParentGroup == null ? null : this.ParentGroup.GroupName) &&
                   ((item.OID >= 0 && item.OID == this.OID) ||
                    (!string.IsNullOrEmpty(item.ID) && item.ID == this.ID));
        }

        public override int GetHashCode()
        {
            // Only the group name is hashed, so equal names always share a hash.
            return ParentGroup == null
                ? 0
                : ParentGroup.GroupName.GetHashCode();
        }
    }
}
