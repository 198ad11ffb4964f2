/*
 * Generic pieces for editing result names. One is a dataset base that sets its operation label and
 * loads its items on construction. The other is a grid strategy that reads, creates and copies
 * items through an assigned result names dataset.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using FOG.Common;
using FOG.Project.Objects;
using FOG.Project.Objects.RowDataset;
using FOG.Project.GUI;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Results
{
	#region FogResultNamesDataset

	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	public abstract class FogResultNamesDataset<T> : FogSimpleRowProviderDataset<T> where T : IFogResultName
	{
		#region constructor

		protected FogResultNamesDataset(IFogStructure structure)
			: base(structure)
		{
			OperationName = Resources.UPDATE_CURRENT_RESULTS;
			InitializeItemsForWholeClass();	
		}

		#endregion
	}

	#endregion

	#region FogResultNamesGridStrategy<T>

	public class FogResultNamesGridStrategy<T> : SimpleRowProvidersGridStrategy<T> where T : IFogResultName
	{
		/// <summary>
		/// Must be set before the grid reads EditableItems or creates items, because those members
		/// use it directly.
		/// </summary>
		public IFogSimpleRowProviderDataset<T> ResultNamesDataset { get; set; }

		/// <summary>
		/// The data source is set to null first, so the grid drops its old binding before
		/// AssignNewDataSource binds the current items.
		/// </summary>
		public override void UpdateValues()
		{
			DataGrid.DataSource = null;
			AssignNewDataSource();
		}

		protected override IFogRowProviderCollection<T> EditableItems
		{
			get { return ResultNamesDataset.Items; }
		}

		protected override T CreateNewItem()
		{
			return ResultNamesDataset.CreateNewItem();
		}

		/// <summary>
		/// The copy is a new dataset item whose row receives the source row's values.
		/// </summary>
		protected override T CreateCopy(T item)
		{
			var copy = ResultNamesDataset.CreateNewItem();
			copy.Row.UpdateValuesByOtherFogRow(item.Row);
			return copy;
		}
	}

	#endregion
}
