/*
 * A draw switch plus a line style for any linear element; not itself an IBaseSetting.
 */
namespace FOG.Interfaces.Settings
{
    #region IDrawableLinearElementSetting

    public interface IDrawableLinearElementSetting
    {
        IFOGBoolSetting IsDraw { get; set; }

        IFOGLineSetting Line { get; set; }
    }

    #endregion
}
