/*
 * Wraps the tabular data editor's control settings as a getter-only reference.
 */
namespace FOG.Interfaces.Settings
{
	public interface ITabularDataEditorSetting
	{
		ITabularDataEditorControlSetting Editor { get; }
	}
}
