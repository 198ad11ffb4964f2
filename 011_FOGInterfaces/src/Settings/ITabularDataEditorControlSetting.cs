/*
 * Getter-only graph and text control settings of the tabular data editor.
 */
namespace FOG.Interfaces.Settings
{
    public interface ITabularDataEditorControlSetting
    {
        ITabularDataGraphControlSetting GraphControl { get; }
        ITDTextControlSetting TextControl { get; }
    }
}
