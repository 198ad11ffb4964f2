/*
 * Top-level named setting of the cross-section editor form, wrapping its editor control settings.
 */
namespace FOG.Interfaces.Settings
{
    #region ICrossSectionEditorFormSetting

    public interface ICrossSectionEditorFormSetting : IBaseSetting
    {
        ICSEditorControlSetting CSEditor { get; set; }
    }

    #endregion
}
