using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
	/// <summary>
	/// Adds nothing to the base strategy; it exists only as a separate type.
	/// </summary>
	public class TrustDatasetItemNameManipulationStrategy<T> : FogItemNameManipulationStrategy<T> where T: class, IFogParameter
	{
		
	}
}
