/*
 * Property whose values come from another group's property, named by group and property name,
 * through an ExternalPropertyValueSource.
 */
using FOG.Interfaces;

namespace FOG.Project
{
    public class ExternalProperty : ObjectProperty, IExternalProperty
    {
        public ExternalProperty(string name, FogObjectPropertyType dataType, string externalGroupName, string externalPropertyName) : base(name, dataType)
        {
            ValueSource = new ExternalPropertyValueSource(externalGroupName, externalPropertyName);
        }
    }
}
