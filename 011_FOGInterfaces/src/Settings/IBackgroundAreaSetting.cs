/*
 * Settings for the background behind a plot: whether and how the area is filled, top and bottom
 * colors, a bitmap path and the visibility of the X and Y lines.
 */
namespace FOG.Interfaces.Settings
{
    #region IBackgroundAreaSetting

    public interface IBackgroundAreaSetting : IBaseSetting
    {
        IFOGBoolSetting IsDrawArea { get; set; }

        IFOGAreaSetting Area { get; set; }

        IFOGIntSetting TypeBackgroundArea { get; set; }

        IFOGColorSetting TopColor { get; set; }

        IFOGColorSetting BottomColor { get; set; }

        IFOGStringSetting BackBitmapPath { get; set; }

        IFOGBoolSetting IsVisibleLineX { get; set; }
        IFOGBoolSetting IsVisibleLineY { get; set; }

        /// <summary>
        /// Each of the four mark lines pairs a bool switch with its own line style; the switch and
        /// the style are separate settings and change independently.
        /// </summary>
        IFOGBoolSetting IsDrawMarkLineX { get; set; }

        IFOGLineSetting MarkLineX { get; set; }

        IFOGBoolSetting IsDrawSignedMarkLineX { get; set; }

        IFOGLineSetting SignedMarkLineX { get; set; }

        IFOGBoolSetting IsDrawMarkLineY { get; set; }

        IFOGLineSetting MarkLineY { get; set; }

        IFOGBoolSetting IsDrawSignedMarkLineY { get; set; }

        IFOGLineSetting SignedMarkLineY { get; set; }
    }
    #endregion

}
