namespace FOG.Interfaces.Settings
{
    /// <summary>
    /// Draw area of the time series editor.
    /// </summary>
    public interface ITSDrawAreaSetting : IBaseSetting
    {
    }
}
