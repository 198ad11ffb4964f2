namespace FOG.Interfaces.Settings
{
    /// <summary>
    /// Text part of the time series editor.
    /// </summary>
    public interface ITSTextControlSetting : IBaseSetting
    {
    }
}
