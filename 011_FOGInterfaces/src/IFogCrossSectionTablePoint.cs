/*
 * A special table point with settable X and Y coordinates.
 */
namespace FOG.Interfaces
{
    public interface IFogCrossSectionTablePoint : IFogSpecialTablePoint
    {
        double X { get; set; }
        double Y { get; set; }
    }
}
