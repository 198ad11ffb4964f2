/*
 * Public enum that marks an axis as horizontal (0) or vertical (1).
 */
namespace FOG.GraphControls
{
    public enum TypeAxis
    {
        Horizontal = 0,
        Vertical = 1,
    }
}
