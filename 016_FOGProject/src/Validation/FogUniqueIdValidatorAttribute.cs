using System;
using FOG.Interfaces;

namespace FOG.Project.Validation
{
    /// <summary>
    /// Attribute for marking object validators that require
    /// some additional work for filling unique id in XML feature class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class FogUniqueIdValidatorAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is global.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is global; otherwise, <c>false</c>.
        /// </value>
        public bool IsGlobal { get; set; }
    }
}
