/*
 * Short-backed placement of a string relative to a point, with Center (0) as the default.
 */
namespace FOG.Interfaces
{
    public enum StringToPointAlignment : short
    {
        Center = 0,
        Left = 1,
        Right = 2,
        Top = 3,
        Bottom = 4
    }
}
