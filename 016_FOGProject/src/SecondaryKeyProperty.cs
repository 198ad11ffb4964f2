/*
 * Internally stored property tied to an external group's property through a
 * SecondaryKeyPropertyValueSource, built either from explicit group and property names or from an
 * IExternalPropertyLink.
 */
using FOG.Interfaces;

namespace FOG.Project
{
    public class SecondaryKeyProperty : ObjectProperty, IInternallyStoredProperty, IExternalProperty
    {
        public SecondaryKeyProperty(string name, FogObjectPropertyType dataType, string externalGroupName, string externalPropertyName) : base(name, dataType)
        {
            ValueSource = new SecondaryKeyPropertyValueSource(name, externalGroupName, externalPropertyName);
        }

        /// <summary>
        /// The link must be non-null; only its GroupName and PropertyName are read.
        /// </summary>
        public SecondaryKeyProperty(string name, FogObjectPropertyType dataType, IExternalPropertyLink externalPropertyLink) : base(name, dataType)
        {
            ValueSource = new SecondaryKeyPropertyValueSource(name, externalPropertyLink.GroupName, externalPropertyLink.PropertyName);
        }
    }
}
