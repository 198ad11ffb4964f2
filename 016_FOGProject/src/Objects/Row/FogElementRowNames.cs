/*
 * Holds the row names of a single element in insertion order, with lookups by ID and by OID, and
 * turns them into where clauses. A name counts as having an ID when the string is non-empty, and
 * as having an OID when it is zero or more. Add skips any name already matched by either key, so
 * the two dictionaries never receive a duplicate key. The where-clause builders and
 * ToObjectGroupNames read the names through this class's own enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Objects.Row
{
    public class FogElementRowNames : IFogElementRowNames
    {
        /// <summary>
        /// Keeps order and serves the indexer and enumeration; the dictionaries only serve
        /// Contains.
        /// </summary>
        private readonly List<IFogRowName> m_namesAsList =
            new List<IFogRowName>();

        private readonly Dictionary<string, IFogRowName> m_namesById = new Dictionary<string, IFogRowName>();
        private readonly Dictionary<int, IFogRowName> m_namesByOid = new Dictionary<int, IFogRowName>();

        public FogElementRowNames(IFogElement element)
        {
            Element = element;
        }

        public IFogElement Element { get; private set; }

        public void Add(IFogRowName name)
        {
            // Elements are compared by InternalName, not by reference.
            if (name.Element.InternalName != Element.InternalName)
            {
                throw new ArgumentException("Name belongs to different element than the names list");
            }
            // Duplicates are ignored silently; a name that matches on either ID or OID counts as
            // present, even if its other key differs.
            if (Contains(name))
            {
                return;
            }
            m_namesAsList.Add(name);
            RegisterName(name);
        }

        /// <summary>
        /// Relies on Contains having run first; otherwise Dictionary.Add would throw on a repeated
        /// key.
        /// </summary>
        private void RegisterName(IFogRowName name)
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

        public bool Contains(IFogRowName name)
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

        public void Add(IEnumerable<IFogRowName> names)
        {
            foreach (var name in names)
            {
                Add(name);
            }
        }

        public IFogRowName this[int index]
        {
            get { return m_namesAsList[index]; }
        }

        public int Count
        {
            get { return m_namesAsList.Count; }
        }

        public void Clear()
        {
            m_namesAsList.Clear();
            m_namesById.Clear();
            m_namesByOid.Clear();
        }

        public string MakeWhereClauseForObjectNameIds()
        {
            var ids = this.Cast<IFogRowName>().
                Where(name => !string.IsNullOrEmpty(name.ID)).
                Select(name => name.ID).ToList();

            // An empty string is returned when no name has an ID, meaning there is no filter.
            return ids.Any()
                       ? FogQueryConstructor.IdFieldInList(Element, Element.Fields.IDFieldName, ids)
                       : string.Empty;
        }

        /// <summary>
        /// Each name is matched by OID when it has one, and by ID only otherwise. For names (OID 5,
        /// ID a) and (OID -1, ID b), the OID list is [5] and the ID list is [b], and the two
        /// clauses are joined with Or. If only one list has entries its clause alone is returned;
        /// with neither, the result is empty.
        /// </summary>
        public string MakeWhereClauseForObjectNameOidsOrIds()
        {
            var oids = this.Cast<IFogRowName>().
                Where(objectName => objectName.OID >= 0).
                Select(objectName => objectName.OID).
                ToList();
            var ids = this.Cast<IFogRowName>().
                Where(objectName => objectName.OID < 0 && !string.IsNullOrEmpty(objectName.ID)).
                Select(objectName => objectName.ID).
                ToList();

            var oidWhereClause = string.Empty;
            if (oids.Any())
            {
                oidWhereClause = FogQueryConstructor.OidInList(Element, oids);
            }
            var idWhereClause = string.Empty;
            if (ids.Any())
            {
                idWhereClause = FogQueryConstructor.IdFieldInList(Element, Element.Fields.IDFieldName, ids);
            }
            if (string.IsNullOrEmpty(oidWhereClause))
            {
                return idWhereClause;
            }
            else if (string.IsNullOrEmpty(idWhereClause))
            {
                return oidWhereClause;
            }
            else
            {
                return FogQueryConstructor.Or(oidWhereClause, idWhereClause);
            }
        }

        public IEnumerator<IFogRowName> GetEnumerator()
        {
            return m_namesAsList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IFOGGroupObjectNamesList ToObjectGroupNames()
        {
            // Returns null when the element has no object group.
            if (Element.FogObjectGroup == null)
            {
                return null;
            }
            var list = new FogGroupObjectNamesList();
            foreach (var objectName in this)
            {
                // Each name is copied with its ID and OID into an object name bound to the
                // element's group.
                var obName = new FOGObjectName(objectName.ID, objectName.OID, Element.FogObjectGroup);
                list.Add(obName);
            }
            return list;
        }
    }
}
