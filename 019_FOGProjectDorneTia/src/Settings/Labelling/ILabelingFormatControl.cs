/*
 * Declares a control that binds to and rebinds a labeling format.
 */
namespace FOG.Project.DorneTia.Settings.Labelling
{
	public interface ILabelingFormatControl
	{
		ILabelingFormat LabelingFormat { get; set; }
		void InitializeBinding();
		void UpdateBinding(ILabelingFormat newFormat);
	}
}
