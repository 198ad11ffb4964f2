/*
 * Keeps named groups of runoff source area types, plus a set of the internal element names of
 * every type ever added, so callers can list connectable elements without walking the groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
    public class ConnectableAreaTypesCollection : FOGNamedGroupsContainer<IFogRunoffSourceAreaType>, IFogConnectableAreaTypesCollection
    {
        public override void Add(string title, params IFogRunoffSourceAreaType[] list)
        {
            foreach (var connectableAreaType in list)
            {
                // A HashSet already ignores duplicates, so each element name is stored once
                // however many area types share it.
                if (!m_connectableAreaElements.Contains(connectableAreaType.Element.InternalName))
                {
                    m_connectableAreaElements.Add(connectableAreaType.Element.InternalName);
                }
            }

            base.Add(title, list);
        }

        public IEnumerable<string> ConnectableAreaElementNames
        {
            get { return m_connectableAreaElements; }
        }

        private readonly HashSet<string> m_connectableAreaElements = new HashSet<string>();
    }
}
