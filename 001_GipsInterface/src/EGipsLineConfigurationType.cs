/*
 * Whether a line configuration draws a single line or a polyline.
 */
namespace Gips.Interface
{
    public enum EGipsLineConfigurationType
    {
        Line = 0,
        Polyline = 1,
    }
}
