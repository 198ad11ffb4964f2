/*
 * Public enum of mouse event kinds, where Unknown is the zero and default value.
 */
namespace FOG.GraphControls.Controls.Utilities.Tools
{
    public enum MouseEventType
    {
        Unknown,
        Wheel,
        Click,
        DoubleClick,
        MouseUpDown
    }
}
