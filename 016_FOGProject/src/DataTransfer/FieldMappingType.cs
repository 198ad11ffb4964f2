/*
 * Lists the field mapping kinds, and Direct is an alias sharing FieldToField's value of 2.
 */
namespace FOG.Project.DataTransfer
{
    public enum FieldMappingType
    {
        ValueToField = 1,
        FieldToField = 2,
        Direct = FieldToField
    }
}
