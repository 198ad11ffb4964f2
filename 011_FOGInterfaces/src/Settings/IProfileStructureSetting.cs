namespace FOG.Interfaces.Settings
{
    /// <summary>
    /// Line settings of one kind of structure in the longitudinal profile.
    /// </summary>
    public interface IProfileStructureSetting : IChangableLinearElementSetting, IBaseSetting
    {
    }
}
