/*
 * An internal lookup that returns the layer field name for a data layer set element and a field
 * name.
 */
using FOG.Interfaces;

namespace FOG.Project.Structure
{
    internal interface IFogLayerFieldsImpl
    {
        string GetLayerFieldName(IFogDataLayerSet element, string fieldName);
    }
}
