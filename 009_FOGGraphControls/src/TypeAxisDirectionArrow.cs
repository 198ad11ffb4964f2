/*
 * Public enum for the direction of an axis arrow, where None is zero and the default.
 */
namespace FOG.GraphControls
{
    public enum TypeAxisDirectionArrow
    {
        None = 0,
        LeftToRight = 1,
        RightToLeft = 2,
    }
}
