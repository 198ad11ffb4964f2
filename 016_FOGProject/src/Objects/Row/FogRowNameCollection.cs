/*
 * Groups row names by element, creating a FogElementRowNames for each element on first use. Each
 * name goes to the group of its own element, so the per-element InternalName check passes for
 * names added here. A separate list keeps the elements in the order they first appeared and backs
 * the Elements property.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Interfaces;
using System.Collections;

namespace FOG.Project.Objects.Row
{
    public class FogRowNameCollection : IFogRowNameCollection
    {
        private readonly IDictionary<IFogElement, IFogElementRowNames> m_namesByElement =
            new Dictionary<IFogElement, IFogElementRowNames>();
        private readonly List<IFogElement> m_elements = new List<IFogElement>();

        public void Add(IFogRowName name)
        {
            IFogElementRowNames currentElementNamesCollection;
            // Element keys rely on IFogElement's Equals and GetHashCode.
            if (!m_namesByElement.TryGetValue(name.Element, out currentElementNamesCollection))
            {
                currentElementNamesCollection = new FogElementRowNames(name.Element);    
                m_namesByElement.Add(currentElementNamesCollection.Element, currentElementNamesCollection);
                // Kept in step with the dictionary; Clear empties both.
                m_elements.Add(currentElementNamesCollection.Element);
            }
            currentElementNamesCollection.Add(name);
        }

        public void Add(IEnumerable<IFogRowName> names)
        {
            foreach (var name in names)
            {
                Add(name);
            }
        }

        public bool Contains(IFogRowName name)
        {
            IFogElementRowNames currentElementNamesCollection;
            // An unknown element gives false rather than creating a group.
            if (!m_namesByElement.TryGetValue(name.Element, out currentElementNamesCollection))
            {
                return false;
            }
            return currentElementNamesCollection.Contains(name);
        }

        public IFogElementRowNames GetAllFromGroup(IFogElement element)
        {
            IFogElementRowNames namesCollection;
            // Returns null, not an empty group, for an element with no names.
            if (!m_namesByElement.TryGetValue(element, out namesCollection))
            {
                return null;
            }
            return namesCollection;
        }

        public IEnumerable<IFogElement> Elements
        {
            get { return m_elements; }
        }

        public void Clear()
        {
            m_elements.Clear();
            m_namesByElement.Clear();
        }
    }
}
