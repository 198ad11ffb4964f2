/*
 * How a point is drawn: as a point, a circle or a named block.
 */
namespace Gips.Interface
{
    public enum EGipsPointConfigurationType
    {
        Point = 0,
        Circle = 1,
        Block = 2,
    }
}
