/*
 * Groups the graph and text control settings of the cross-section editor; unlike most settings
 * here, it does not extend IBaseSetting.
 */
namespace FOG.Interfaces.Settings
{
    #region ICrossSectionEditorControl

    public interface ICSEditorControlSetting
    {
        ICSGraphControlSetting GraphControl { get; set; }

        ICSTextControlSetting TextControl { get; set; }
    }

    #endregion
}
