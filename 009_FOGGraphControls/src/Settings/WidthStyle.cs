/*
 * Internal enum of line widths in which each member's value equals its pixel count, running from 0
 * to 7.
 */
namespace FOG.GraphControls.Settings
{
    internal enum WidthStyle
    {
        NullPixel = 0,
        OnePixel = 1,
        TwoPixel,
        ThreePixel,
        FourPixel,
        FivePixel,
        SixPixel,
        SevenPixel
    }
}
