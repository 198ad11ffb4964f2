/*
 * Geometry kinds a configuration applies to: point, line or area.
 */
namespace Gips.Interface
{
    public enum EGipsConfigObjekttyp
    {
        Point = 0,
        Line = 1,
        Area = 2,
    }
}
