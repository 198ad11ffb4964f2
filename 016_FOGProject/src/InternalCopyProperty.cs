/*
 * Property stored in the local table under its own name and also linked to an external group's
 * property through an InternalCopyPropertyValueSource.
 */
using FOG.Interfaces;

namespace FOG.Project
{
    public class InternalCopyProperty : ObjectProperty, IInternallyStoredProperty, IExternalProperty
    {
        public InternalCopyProperty(string name, FogObjectPropertyType dataType, string externalGroupName, string externalPropertyName) : base(name, dataType)
        {
            ValueSource = new InternalCopyPropertyValueSource(name, externalGroupName, externalPropertyName);
        }
    }
}
