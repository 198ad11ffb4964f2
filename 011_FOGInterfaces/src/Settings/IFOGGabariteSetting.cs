/*
 * A drawable line with its switch, plus an extra area style for the no-value case.
 */
namespace FOG.Interfaces.Settings
{
    #region IFOGGabariteSetting

    public interface IFOGGabariteSetting: IDrawableLinearElementSetting, IBaseSetting
    {
        IFOGAreaSetting NoValueArea { get; set; }
    }

    #endregion
}
