/*
 * Declares a cloneable collection of labeling contexts indexed by element name.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
	public interface ILabelingContextCollection : IFogClone
	{
		void AddContext(ILabelingContext context);
		ILabelingContext this[string elementName] { get; }
		void Clear();
	}
}
