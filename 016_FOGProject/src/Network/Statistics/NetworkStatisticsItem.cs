using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Network.Statistics
{
	/// <summary>
	/// NetworkStatisticsItem
	/// </summary>
	public abstract class NetworkStatisticsItem : INetworkStatisticsItem
	{
		/// <summary>
		/// Title of item
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// Name of item result
		/// </summary>
		public string ResultName { get; set; }

		/// <summary>
		/// Result count
		/// </summary>
		public int Result { get; set; }

        /// <summary>
        /// NeedRecalculate
        /// </summary>
        public bool NeedRecalculate { get; set; }

		/// <summary>
		/// Message to error
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// Create instance of <see cref="NetworkStatisticsItem"/>
		/// </summary>
		/// <param name="title">Title of element</param>
		protected NetworkStatisticsItem(string title)
		{
			Title = title;
			Result = 0;
            // Area recalculation is off until a caller sets this flag.
            NeedRecalculate = false;
			Message = null;
		}

		/// <summary>
		/// Collect statistics data
		/// </summary>
		/// <param name="structure">Network structure</param>
		/// <returns>Results of collect</returns>
		public abstract IDictionary<string, object> CollectStatisticsData(
			IFogStructure structure);
        
        /// <summary>
        /// Collect statistics data
        /// </summary>
        /// <param name="structure">Network structure</param>
        /// <returns>Results of collect</returns>
        public IDictionary<string, object> CollectStatisticsDataForSelection(IFogStructure structure)
        {
	        // The flag is reset afterwards, so later CollectStatisticsData calls on this instance
	        // count the whole network again.
	        CalculateForSelectionOnly = true;
	        try
	        {
		        return CollectStatisticsData(structure);
	        }
	        finally
	        {
		        CalculateForSelectionOnly = false;
	        }
        }

	    /// <summary>
		/// CalculateForSelectionOnly
		/// </summary>
	    protected bool CalculateForSelectionOnly { get; private set; }

	}
}
