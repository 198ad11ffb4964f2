/*
 * One element's internal and database names, its geometry type and its field set definition.
 */
namespace FOG.Interfaces
{
    public interface IDatabaseStructureElementDefinition
    {
        string InternalName { get; }
        string DatabaseName { get; }
        GeometryType GeometryType { get; }

        IDatabaseStructureFieldSetDefinition Fields { get; }
    }
}
