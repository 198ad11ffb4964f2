using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.FOG4Epanet
{
	/// <summary>
	/// Plain holder for fire-flow run settings. Every numeric field starts at 0, ResidualPressure
	/// starts as null and NodeSelectionSet starts as null, so a caller must fill them before a run.
	/// </summary>
	internal sealed class FireflowSimulationOptions
	{
		/// <summary>
		/// Empty constructor; the defaults come from the field types alone, unlike the simulation
		/// options, which set their factors to 1.
		/// </summary>
		public FireflowSimulationOptions()
		{
		}

		/// <summary>
		/// Get/Set function for property DeltaPressure
		/// </summary>
		public float DeltaPressure { get; set; }

		/// <summary>
		/// Get/Set function for property DeltaFlow
		/// </summary>
		public float DeltaFlow { get; set; }

		/// <summary>
		/// Get/Set function for property MaxFlow
		/// </summary>
		public double MaxFlow { get; set; }

		/// <summary>
		/// Get/Set function for property FlowInterval
		/// </summary>
		public double FlowInterval { get; set; }

		/// <summary>
		/// Get/Set function for property FireflowNodes
		/// </summary>
		public FOGEpanetFireflowNodes FireflowNodes { get; set; }

		/// <summary>
		/// Получить или установить набор выбранных узлов
		/// </summary>
		/// <value>The node selection set.</value>
		public ISelectionSet NodeSelectionSet { get; set; }

		/// <summary>
		/// Требуемое давление в расчётном узле
		/// </summary>
		/// <value>The design pressure.</value>
		public double DesignPressure { get; set; }

		/// <summary>
		/// Получить или установить остаточное давление
		/// </summary>
		/// <value>The residual pressure.</value>
		public double? ResidualPressure { get; set; }

		/// <summary>
		/// Получить или установить значение, необходимости рассчитывать остаточное давление для выбранного узла
		/// </summary>
		/// <value><c>true</c> if calculate residual pressure for selected node; otherwise, <c>false</c>.</value>
		public bool CalculateResidualPressureForSelectedNode { get; set; }
	}
}
