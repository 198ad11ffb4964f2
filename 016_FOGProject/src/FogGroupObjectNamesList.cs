/*
 * Keeps an ordered list of object names that all belong to one group, plus two lookup
 * dictionaries, one by string ID and one by integer OID, kept in step with the list. The first
 * Add, or the ListGroup setter, fixes the group; later names whose group name differs are rejected
 * with an exception. A name is indexed only under the keys it actually has (non-empty ID,
 * non-negative OID), so the dictionaries can hold fewer entries than the list. CompleteNames lets
 * the group fill in missing keys and then rebuilds both dictionaries.
 * MakeWhereClauseForObjectNames turns the current names into a query filter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project
{
    [DebuggerDisplay("Count = {Count} | Group name = {ListGroup != null ? ListGroup.GroupName : \"undefined\"}")]
    public class FogGroupObjectNamesList : IFOGGroupObjectNamesList
    {
        /// <summary>
        /// Order of this list drives the indexer and enumeration; it is the only collection that
        /// holds every name, including names with no usable key.
        /// </summary>
        private readonly List<IFOGObjectName> m_namesAsList = new List<IFOGObjectName>();
        /// <summary>
        /// Holds only names whose ID is non-empty, so its count can be below the list count.
        /// </summary>
        private readonly Dictionary<string, IFOGObjectName> m_namesById = new Dictionary<string, IFOGObjectName>();
        /// <summary>
        /// Holds only names whose OID is zero or more; a negative OID means the name is not indexed
        /// here.
        /// </summary>
        private readonly Dictionary<int, IFOGObjectName> m_namesByOid = new Dictionary<int, IFOGObjectName>();
        /// <summary>
        /// Stays null until the first Add or a non-null ListGroup assignment, and Clear sets it
        /// back to null.
        /// </summary>
        private IFogObjectGroup m_objectGroup;

        #region IFOGGroupObjectNamesList Members

        /// <summary>
        /// Groups are compared by GroupName, not by reference. A name matching a stored one by ID
        /// or by OID is silently skipped; a name with an empty ID and a negative OID never matches,
        /// so it is appended on every call.
        /// </summary>
        public void Add(IFOGObjectName name)
        {
            // check has group as not null or group name equals to this and this group is not undefined
            if (m_objectGroup == null)
            {
                m_objectGroup = name.ParentGroup;
            }
            else
            {
                if (name.ParentGroup.GroupName != m_objectGroup.GroupName)
                {
                    throw new ArgumentException("FOGGroupObjectNamesList can't contain names belonging to different groups. Current group name is " + m_objectGroup.GroupName);
                }
            }

            // This check must come before RegisterName, because Dictionary.Add throws when a key
            // is already present.
            if (Contains(name))
            {
                return;
            }

            m_namesAsList.Add(name);
            RegisterName(name);
        }

        /// <summary>
        /// Each item goes through the single-name Add, so group and duplicate rules apply per item;
        /// if one throws, the items added before it stay in the list.
        /// </summary>
        public void Add(IFOGGroupObjectNamesList namesList)
        {
            foreach (IFOGObjectName objectName in namesList)
            {
                Add(objectName);
            }
        }

        /// <summary>
        /// Resolves the stored instance first (by ID, then by OID), so passing a different object
        /// with the same ID removes the stored one; unknown names are ignored.
        /// </summary>
        public void Remove(IFOGObjectName name)
        {
            IFOGObjectName actualName = GetByNameAsItIs(name);
            if (actualName == null)
            {
                return;
            }
            UnregisterName(actualName);
            m_namesAsList.Remove(actualName);
        }

        /// <summary>
        /// Returns null when no name with this OID is indexed.
        /// </summary>
        public IFOGObjectName Get(int oid)
        {
            IFOGObjectName objectName;
            m_namesByOid.TryGetValue(oid, out objectName);
            return objectName;
        }

        /// <summary>
        /// Returns null when no name has this ID; a null id makes the dictionary lookup throw.
        /// </summary>
        public IFOGObjectName Get(string id)
        {
            IFOGObjectName objectName;
            m_namesById.TryGetValue(id, out objectName);
            return objectName;
        }

        /// <summary>
        /// ID takes priority over OID, so a stored name that matches by ID wins even when another
        /// stored name has the OID.
        /// </summary>
        private IFOGObjectName GetByNameAsItIs(IFOGObjectName externalName)
        {
            IFOGObjectName objectName;
            if (!string.IsNullOrEmpty(externalName.ID) && m_namesById.TryGetValue(externalName.ID, out objectName))
            {
                return objectName;
            }
            if (externalName.OID >= 0 && m_namesByOid.TryGetValue(externalName.OID, out objectName))
            {
                return objectName;
            }
            return null;
        }

        public IFOGObjectName this[int index]
        {
            get
            {
                return m_namesAsList[index];
            }
            // If the new value is already in the list, the name at the index is removed rather
            // than replaced. For example, with [A,B,C], setting [0] to C leaves [B,C].
            set
            {
                if (Contains(value))
                {
                    Remove(m_namesAsList[index]);
                }
                else
                {
                    // The old name's keys are freed before the new name is registered, so reusing
                    // the same ID or OID does not collide.
                    UnregisterName(m_namesAsList[index]);
                    m_namesAsList[index] = value;
                    RegisterName(m_namesAsList[index]);
                }
            }
        }

        public int Count
        {
            get
            {
                return m_namesAsList.Count;
            }
        }

        /// <summary>
        /// True only when every name is in both dictionaries. For example, three names where one
        /// has OID -1 give an OID count of 2, so the result is false.
        /// </summary>
        public bool IsWellDescribed
        {
            get
            {
                return m_namesAsList.Count == m_namesById.Count && m_namesByOid.Count == m_namesAsList.Count;
            }
        }

        /// <summary>
        /// Does nothing when no group is set or the list is empty.
        /// </summary>
        public void CompleteNames (bool completeOID, bool completeID)
        {
            if (ListGroup != null && Count > 0)
            {
                ListGroup.ComplementObjectNames(this, completeOID, completeID);
                // Both dictionaries are rebuilt so their keys match whatever IDs and OIDs the
                // names hold after the group call.
                ReRegisterNames();
            }
        }

        public void Clear()
        {
            m_namesAsList.Clear();
            m_namesById.Clear();
            m_namesByOid.Clear();
            m_objectGroup = null;
        }

        public IFogObjectGroup ListGroup 
        {
            get
            {
                return m_objectGroup;
            }
            set
            {
                // Assigning null is ignored. Once names exist, only a group with the same name may
                // replace the current one.
                if (value != null)
                {
                    // there are two situations where we do allow the update in the group.
                    // first - if there no names in the List and m_objectGroup is null
                    // 2 - ListGroup name and m_objectGroup equal
                    if (m_objectGroup != null && m_namesAsList.Count > 0)
                    {
                        if (value.GroupName != m_objectGroup.GroupName)
                        {
                            throw new ArgumentException("FOGGroupObjectNamesList can't contain names belonging to different groups. Current group name is " + m_objectGroup.GroupName);
                        }
                    }
                    m_objectGroup = value;
                }
            }
        }

        /// <summary>
        /// A match on either key is enough; ID is checked first.
        /// </summary>
        public bool Contains(IFOGObjectName name)
        {
            if (!string.IsNullOrEmpty(name.ID) && m_namesById.ContainsKey(name.ID))
            {
                return true;
            }
            if (name.OID >= 0 && m_namesByOid.ContainsKey(name.OID))
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Builds where clause to get all the items in the list
        /// </summary>
        public string MakeWhereClauseForObjectNames()
        {
            return MakeWhereClauseForObjectNameOidsOrIds();
        }

        /// <summary>
        /// Dereferences ListGroup, so a group must be set. Names with an OID are filtered by OID
        /// only; the ID filter takes only names without an OID.
        /// </summary>
        private string MakeWhereClauseForObjectNameOidsOrIds()
        {
            IFogElement groupTable = ListGroup.GroupFactory.Project.Structure[ListGroup.GroupName];

            List<int> oidsInList = (from objectName in this.Cast<IFOGObjectName>()
                                    where objectName.OID >= 0
                                    select objectName.OID).ToList();

            List<string> idsInList = (from objectName in this.Cast<IFOGObjectName>()
                                      where objectName.OID < 0 && !string.IsNullOrEmpty(objectName.ID)
                                      select objectName.ID).ToList();
            string oidWhereClause = string.Empty;
            if (oidsInList.Any())
            {
                 oidWhereClause = FogQueryConstructor.OidInList(groupTable, oidsInList);
            }

            string idWhereClause = string.Empty;
            if (idsInList.Any())
            {
                idWhereClause = FogQueryConstructor.IdFieldInList(groupTable, groupTable.Fields.IDFieldName, idsInList);
            }
            // If both lists are empty, the result is an empty string. For example, OIDs {3,7} plus
            // one ID-only name produce Or(oid clause, id clause).
            if (string.IsNullOrEmpty(oidWhereClause))
            {
                return idWhereClause;
            }
            if (string.IsNullOrEmpty(idWhereClause))
            {
                return oidWhereClause;
            }
            return FogQueryConstructor.Or(oidWhereClause, idWhereClause);
        }

        #region IEnumerable<IFOGObjectName> Members

        public System.Collections.Generic.IEnumerator<IFOGObjectName> GetEnumerator()
        {
            return m_namesAsList.GetEnumerator(); 
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Names Registration

        /// <summary>
        /// Callers must check Contains first, because a duplicate key makes Dictionary.Add throw.
        /// </summary>
        private void RegisterName(IFOGObjectName name)
        {
            if (!string.IsNullOrEmpty(name.ID))
            {
                m_namesById.Add(name.ID, name);
            }
            if (name.OID >= 0)
            {
                m_namesByOid.Add(name.OID, name);
            }
        }

        private void UnregisterName(IFOGObjectName name)
        {
            if (!string.IsNullOrEmpty(name.ID))
            {
                m_namesById.Remove(name.ID);
            }
            if (name.OID >= 0)
            {
                m_namesByOid.Remove(name.OID);
            }
        }

        /// <summary>
        /// Builds into m_namesById and m_namesByOid based on the information in the m_namesAsList
        /// </summary>
        private void ReRegisterNames()
        {
            // clear dictionaries
            m_namesById.Clear();
            // Both dictionaries are emptied first so keys from earlier IDs or OIDs do not linger;
            // two names that now share a key would make Add throw.
            m_namesByOid.Clear();

            // populate dictionaries
            foreach (IFOGObjectName name in m_namesAsList)
            {
                if (!string.IsNullOrEmpty(name.ID))
                {
                    m_namesById.Add(name.ID, name);
                }
                if (name.OID >= 0)
                {
                    m_namesByOid.Add(name.OID, name);
                }
            }
        }
        #endregion
    }
}
