/*
 * Two flags for conversion to graphics: replace the current element and group the graphics.
 */
namespace FOG.Interfaces
{
    public interface IConvertToGraphicsSettings
    {
        bool ReplaceCurrentElement { get; set; }
        bool GroupGraphicsElements { get; set; }
    }
}
