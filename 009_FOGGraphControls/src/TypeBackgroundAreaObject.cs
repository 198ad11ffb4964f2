/*
 * Public enum of background fill kinds, numbered 0 to 3: none, solid, gradient or bitmap.
 */
namespace FOG.GraphControls
{
    public enum TypeBackgroundAreaObject
    {
        None = 0,
        Solid = 1,
        Gradient = 2,
        Bitmap = 3,
    }
}
