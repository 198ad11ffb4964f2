/*
 * Short-backed code for what a row links to, with Unknown 0 as the default; the aliases reuse
 * these values.
 */
namespace FOG.Interfaces
{
    public enum RowLinkTarget : short
    {
        Unknown = 0,
        Manhole = 1,
        Pipe = 2,
        CrossingPipe = 3,
        // other spellings the callers use
        NoTarget = Unknown,
        LinkTargetManholeIndex = Manhole,
        Manholes = Manhole,
        AlignedManhole = Manhole,
    }
}
