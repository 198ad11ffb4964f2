using System.Collections.Generic;

namespace FOG.Interfaces
{
	/// <summary>
	/// One computed network statistic with its result and a recalculate flag.
	/// </summary>
	public interface INetworkStatisticsItem
	{
		string Name { get; set; }

		string Title { get; set; }

		int Result { get; set; }

		bool NeedRecalculate { get; set; }

		string Message { get; set; }

		/// <summary>
		/// Name under which the item's result is reported.
		/// </summary>
		string ResultName { get; }

		/// <summary>
		/// Collects the item's statistics for the whole network or for the selection only.
		/// </summary>
		IDictionary<string, object> CollectStatisticsData(IFogStructure structure);
		IDictionary<string, object> CollectStatisticsDataForSelection(IFogStructure structure);
	}
}
