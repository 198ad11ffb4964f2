/*
 * Stores object properties by unique name and lets callers look one up, test for one, enumerate
 * them all, or filter them by property type or by the type of their value source.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project
{
    public class UnifiedPropertiesRepository : IEnumerable<IObjectProperty>
    {
        private Dictionary<string, IObjectProperty> m_properties = new Dictionary<string, IObjectProperty>();

        public void AddProperty(IObjectProperty property)
        {
            // Names must be unique; adding a second property with the same Name throws
            // ArgumentException.
            m_properties.Add(property.Name, property);
        }

        public IEnumerable<T> OfType<T>()
            where T : IObjectProperty
        {
            // Filters by the property object's own runtime type, whereas OfValueSource tests the
            // type of its ValueSource.
            return m_properties.Values.OfType<T>();
        }

        public IEnumerable<IObjectProperty> OfValueSource<T>()
            where T : IPropertyValueSource
        {
            return m_properties.Values.Where(property =>
                property.ValueSource is T);
        }

        public IObjectProperty GetProperty(string name)
        {
            // Throws KeyNotFoundException for an unknown name, so callers that are unsure should
            // use ContainsProperty first.
            return m_properties[name];
        }

        public bool ContainsProperty(string name)
        {
            return m_properties.ContainsKey(name);
        }

        public IEnumerator<IObjectProperty> GetEnumerator()
        {
            return m_properties.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_properties.Values.GetEnumerator();
        }
    }
}
