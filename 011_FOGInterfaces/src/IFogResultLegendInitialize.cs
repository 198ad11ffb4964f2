/*
 * Manual legend setup: labels and values with int colors, or with colors ramped between a start
 * and an end int color. Color ramps can be added alone too.
 */
namespace FOG.Interfaces
{
    public interface IFogResultLegendInitialize
    {
        void AddManualLegendItems(string[] labels, object[] values, int[] colors);
        void AddManualLegendItems(string[] labels, object[] values, int startColor, int endColor);
        void AddManualLegendItems(IFogResultLegendItem[] legendItems, int startColor, int endColor);
        void AddManualColorRamp(int startColor, int endColor);
        void AddManualColorRamp(int[] colors);
    }
}
