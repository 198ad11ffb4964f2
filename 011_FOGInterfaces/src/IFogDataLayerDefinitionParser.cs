/*
 * Derives a layer name from a database structure element definition.
 */
namespace FOG.Interfaces
{
    public interface IFogDataLayerDefinitionParser
    {
        string GetLayerName(IDatabaseStructureElementDefinition elementDefinition);
    }
}
