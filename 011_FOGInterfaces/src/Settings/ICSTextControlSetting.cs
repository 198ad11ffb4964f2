namespace FOG.Interfaces.Settings
{
    /// <summary>
    /// Text part of the cross-section editor.
    /// </summary>
    public interface ICSTextControlSetting
    {
    }
}
