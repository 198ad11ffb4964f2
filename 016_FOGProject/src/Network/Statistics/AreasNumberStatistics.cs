using System.Collections.Generic;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Statistics
{
	/// <summary>
	/// Network statistics AreasNumberStatistics
	/// </summary>
	public abstract class AreasNumberStatistics : NetworkStatisticsItem
	{
		/// <summary>
		/// Create instance of <see cref="AreasNumberStatistics"/>
		/// </summary>
		protected AreasNumberStatistics() : base(Resources.AREAS_NUMBER)
		{
			ResultName = Resources.AREAS_NUMBER_GROUP;
		}

		/// <summary>
		/// AreasNumberGroupItemsMapping
		/// </summary>
		protected IDictionary<string, string> AreasNumberGroupItemsMapping { get; set; }

		/// <summary>
		/// Collect statistics data
		/// </summary>
		/// <param name="structure">Network structure</param>
		/// <returns>Results of collect</returns>
		public override IDictionary<string, object> CollectStatisticsData(
			IFogStructure structure)
		{
			var data = new Dictionary<string, object>();
			
			// Keys are element aliases and values are result names; repeated result names would
			// make Add throw.
			foreach (var item in AreasNumberGroupItemsMapping)
			{
				IFogElement element = structure[item.Key];
				
				double result = 0;
				// Missing or non-feature elements and an empty selection report 0 instead of
				// failing.
				if (element != null && element.IsFeatureLayer)
				{
					if (CalculateForSelectionOnly)
					{
						if (element.IsExistSelection)
						{
							result = element.SelectedFeatureCount;
						}
					}
					else
					{
						result = element.FeatureCount;
					}
				}

				data.Add(item.Value, result);
			}

			return data;
		}
	}
}
