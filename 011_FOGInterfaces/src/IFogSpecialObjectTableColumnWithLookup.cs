/*
 * Carries a settable lookup of element and field names; it does not itself extend the column
 * interface.
 */
namespace FOG.Interfaces
{
    public interface IFogSpecialObjectTableColumnWithLookup
    {
        IFogSpecialObjectTableColumnLookup Lookup { get; set; }
    }
}
