/*
 * A field's internal name, database name and StructureFieldType.
 */
namespace FOG.Interfaces
{
    public interface IDatabaseStructureFieldDefinition
    {
        string InternalName { get; }
        string DatabaseName { get; }
        StructureFieldType StructureFieldType { get; }
    }
}
