namespace FOG.Interfaces.Settings
{
    /// <summary>
    /// Text part of the tabular data editor.
    /// </summary>
    public interface ITDTextControlSetting
    {
    }
}
