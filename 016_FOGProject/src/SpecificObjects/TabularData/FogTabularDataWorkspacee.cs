using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.TabularData
{
	/// <summary>
	/// Рабочая область для работы с небольшими наборами табул¤рной информации (в несколько колонок) дл¤ некоторых 
	/// объектов
	/// </summary>
	public abstract class FogTabularDataWorkspacee<TTypeCode, TDatasetType> : FogTableBasedSpecialWorkspace<TTypeCode, TDatasetType>
		where TDatasetType : IFogTabularDataDataset
	{
		#region .ctor
		/// <summary>
		/// No state of its own; all behaviour comes from the base workspace with the given type
		/// parameters.
		/// </summary>
		protected FogTabularDataWorkspacee()
		{
		}
		#endregion
	}
}
