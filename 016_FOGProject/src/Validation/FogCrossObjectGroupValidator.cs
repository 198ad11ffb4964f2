using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Validation
{
    /// <summary>
    /// Abstract cross-object group validator.
    /// </summary>
    public abstract class FogCrossObjectGroupValidator : FogDependencyBasedObjectValidator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FogCrossObjectGroupValidator"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        protected FogCrossObjectGroupValidator(FOG.Interfaces.ICalveNia project)
            : base(project)
        {
            ParametersDepencies = new Dictionary<string, ElementDependencies>();
        }

        /// <summary>
        /// Gets the parameters depencies.
        /// </summary>
        /// <value>The parameters depencies.</value>
        private Dictionary<string, ElementDependencies> ParametersDepencies { get; set; }

        /// <summary>
        /// Gets the dependencies for the current property.
        /// </summary>
        /// <param name="fogObject">The fog object.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Dependent properties.</returns>
        protected override IList<string> GetDependencies(IFogObject fogObject, string propertyName)
        {
            ElementDependencies dependencies;
            // Dependencies are looked up by the object's group name, so an element name passed to
            // AddDependencyForValidation must match that group name.
            if (ParametersDepencies.TryGetValue(fogObject.Group.GroupName, out dependencies))
            {
                return dependencies.GetDependencyProperties(propertyName);
            }
            // Null means the group has none registered, whereas a known group with an unknown
            // property gives an empty list.
            return null;
        }

        /// <summary>
        /// Adds the dependency for validation.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="name">Name of the property.</param>
        /// <param name="currentDependencies">The current dependencies.</param>
        protected void AddDependencyForValidation(string elementName, string name, params string[] currentDependencies)
        {
            ElementDependencies elementDependencies;
            if (!ParametersDepencies.TryGetValue(elementName, out elementDependencies))
            {
                // The entry for an element is created on first registration and shared by every
                // later property of that element.
                ParametersDepencies[elementName] = elementDependencies = new ElementDependencies(elementName);
            }

            var propertyDependencies = new ObjectPropertyDependencies(name);
            if (currentDependencies != null)
            {
                // A null array leaves the property with an empty dependent list.
                propertyDependencies.DependentProperties.AddRange(currentDependencies);
            }
            elementDependencies.AddPropertyDependencies(propertyDependencies);
        }

        /// <summary>
        /// Object property dependencies holder.
        /// </summary>
        private class ObjectPropertyDependencies
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ObjectPropertyDependencies"/> class.
            /// </summary>
            /// <param name="propertyName">Name of the property.</param>
            public ObjectPropertyDependencies(string propertyName)
            {
                PropertyName = propertyName;
                DependentProperties = new List<string>();
            }

            /// <summary>
            /// Gets the name of the property.
            /// </summary>
            /// <value>The name of the property.</value>
            public string PropertyName { get; private set; }

            /// <summary>
            /// Gets the dependent properties.
            /// </summary>
            /// <value>The dependent properties.</value>
            public List<string> DependentProperties { get; private set; }
        }

        /// <summary>
        /// Element dependencies.
        /// </summary>
        private class ElementDependencies
        {
            private readonly Dictionary<string, ObjectPropertyDependencies> m_propertyDependencies = new Dictionary<string, ObjectPropertyDependencies>();

            /// <summary>
            /// Initializes a new instance of the <see cref="ElementDependencies"/> class.
            /// </summary>
            /// <param name="elementName">Name of the element.</param>
            public ElementDependencies(string elementName)
            {
                ElementName = elementName;
            }

            /// <summary>
            /// Gets the name of the element.
            /// </summary>
            /// <value>The name of the element.</value>
            public string ElementName { get; private set; }

            /// <summary>
            /// Adds the property dependencies.
            /// </summary>
            /// <param name="propertyDependencies">The property dependencies.</param>
            public void AddPropertyDependencies(ObjectPropertyDependencies propertyDependencies)
            {
                // Registering a property again replaces its earlier dependencies.
                m_propertyDependencies[propertyDependencies.PropertyName] = propertyDependencies;
            }

            /// <summary>
            /// Gets the dependency properties.
            /// </summary>
            /// <param name="propertyName">Name of the property.</param>
            /// <returns>Dependent properties.</returns>
            public IList<string> GetDependencyProperties(string propertyName)
            {
                ObjectPropertyDependencies propertyDependencies;
                m_propertyDependencies.TryGetValue(propertyName, out propertyDependencies);
                if (propertyDependencies == null)
                {
                    // A fresh empty list is returned each time, so callers can tell nothing from
                    // its identity.
                    return new List<string>();
                }
                // The stored list itself is returned, so a caller that changes it changes the
                // registered dependencies.
                return propertyDependencies.DependentProperties;
            }
        }
    }
}
