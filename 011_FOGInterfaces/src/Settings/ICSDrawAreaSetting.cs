namespace FOG.Interfaces.Settings
{
    /// <summary>
    /// Draw area of the cross-section editor.
    /// </summary>
    public interface ICSDrawAreaSetting : IBaseSetting
    {
    }
}
