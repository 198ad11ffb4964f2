using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Validation
{
    /// <summary>
    /// Abstract single-group validator.
    /// </summary>
    public abstract class FogSingleGroupValidator : FogDependencyBasedObjectValidator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FogSingleGroupValidator"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        protected FogSingleGroupValidator(ICalveNia project)
            : base(project)
        {
            // Starts empty; derived classes fill it through AddDependencyForValidation.
            ParametersDepencies = new Dictionary<string, IList<string>>();
        }

        /// <summary>
        /// Gets the parameters depencies.
        /// </summary>
        /// <value>The parameters depencies.</value>
        protected virtual Dictionary<string, IList<string>> ParametersDepencies { get; private set; }

        /// <summary>
        /// Gets the dependencies for the current property.
        /// </summary>
        /// <param name="fogObject">The fog object.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Enumeration of dependencies.</returns>
        protected override IList<string> GetDependencies(IFogObject fogObject, string propertyName)
        {
            // Yields null for a property with no registered dependencies.
            IList<string> dependencies;
            ParametersDepencies.TryGetValue(propertyName, out dependencies);
            return dependencies;
        }

        /// <summary>
        /// Adds the dependency for validation.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <param name="currentDependencies">The current dependencies.</param>
        protected void AddDependencyForValidation(string name, params string[] currentDependencies)
        {
            // Registering the same property again replaces its earlier list rather than merging
            // it. A null array yields an empty list, so a registered property never maps to null.
            ParametersDepencies[name] = currentDependencies != null
                                            ? new List<string>(currentDependencies)
                                            : new List<string>();
        }
    }
}
