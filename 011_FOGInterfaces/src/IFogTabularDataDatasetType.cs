/*
 * Describes a kind of tabular dataset: a numeric code, an editable flag and a settable table
 * layout.
 */
namespace FOG.Interfaces
{
    public interface IFogTabularDataDatasetType
    {
        int NummericCode { get; }
        bool IsEditable { get; set; }
        IFogTabularDataTableLayout TableLayout { get; set; }
    }
}
