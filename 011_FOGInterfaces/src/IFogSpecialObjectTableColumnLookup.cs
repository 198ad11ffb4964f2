/*
 * Names the element and the field that a column looks its values up in.
 */
namespace FOG.Interfaces
{
    public interface IFogSpecialObjectTableColumnLookup
    {
        string ElementName { get; set; }
        string FieldName { get; set; }
    }
}
