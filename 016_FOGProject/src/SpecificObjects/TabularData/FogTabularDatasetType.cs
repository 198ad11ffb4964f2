using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.TabularData
{
	/// <summary>
	/// Табличный формат данных.
	/// </summary>
	public abstract class FogTabularDatasetType
	{
		#region .ctor
		protected FogTabularDatasetType()
		{
			// New dataset types are editable unless a derived type clears the flag.
			IsEditable = true;
		}
		#endregion

		/// <summary>
		/// Информация об описателях колонок таблицы.
		/// </summary>
		public IFogTabularDataTableLayout TableLayout { get; set; }

		/// <summary>
		/// Информация о возможности редактирования объекта
		/// </summary>
		public bool IsEditable { get; set; }

		public abstract int NummericCode { get; }
	}
}
