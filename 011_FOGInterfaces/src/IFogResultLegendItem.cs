/*
 * Settable legend entry with a label, a value, an int color and a size. Clone returns an
 * IFogResultLegendItem.
 */
namespace FOG.Interfaces
{
    public interface IFogResultLegendItem
    {
        string Label { get; set; }
        object Value { get; set; }
        int Color { get; set; }
        int Size { get; set; }
        IFogResultLegendItem Clone();
    }
}
