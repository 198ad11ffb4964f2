/*
 * Public enum of drag area kinds: all directions, X only, or Y only.
 */
namespace FOG.GraphControls.Controls.Utilities.Tools
{
    public enum DragAreaType
    {
        All,
        OnlyX,
        OnlyY
    }
}
