using System.Collections.Generic;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Statistics
{
	/// <summary>
	/// Network statistics element number statistics
	/// </summary>
	public abstract class ElementNumberStatistics : NetworkStatisticsItem
	{
		/// <summary>
		/// Create instance of <see cref="ElementNumberStatistics"/>
		/// </summary>
		protected ElementNumberStatistics()
			: base(Resources.ELEMENTS_NUMBER)
		{
			ResultName = Resources.ELEMENTS_NUMBER_GROUP;
		}

		/// <summary>
		/// ElementsNumberGroupItemsMapping
		/// </summary>
		protected IDictionary<string, string> ElementsNumberGroupItemsMapping { get; set; }

		/// <summary>
		/// Structure
		/// </summary>
		public IFogStructure Structure { get; private set; }

		/// <summary>
		/// Collect statistics data
		/// </summary>
		/// <param name="structure">Network structure</param>
		/// <returns>Results of collect</returns>
		public override IDictionary<string, object> CollectStatisticsData(
			IFogStructure structure)
		{
			Structure = structure;
			return ElementsNumberStatistics(CalculateForSelectionOnly);
		}

		private IDictionary<string, object> ElementsNumberStatistics(bool isSelectionStatistics)
		{
			var data = new Dictionary<string, object>();

			foreach (var item in ElementsNumberGroupItemsMapping)
			{
				int result;
				// Pipes and manholes have their own overridable counters; every other element uses
				// the generic counter.
				if (item.Key == StructureConstants.Pipes.ELEMENT_NAME)
				{
					result = AddPipesCount(isSelectionStatistics);
				}
				else if (item.Key == StructureConstants.Manholes.ELEMENT_NAME)
				{
					result = AddManholesCount(isSelectionStatistics);
				}
				else
				{
					result = AddElementCount(Structure[item.Key], isSelectionStatistics);
				}

				// Counts are stored as double so they match the value type of the other
				// statistics.
				data.Add(item.Value, (double)result);
			}

			return data;
		}

		/// <summary>
		/// Add pipes counters
		/// </summary>
		/// <param name="isSelectionStatistics">True for selection</param>
		/// <returns>Count</returns>
		protected virtual int AddPipesCount(bool isSelectionStatistics)
		{
			// Unlike the generic counter, this has no null or layer check, so the structure must
			// contain the pipes element.
			IFogElement pipesElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
			if (isSelectionStatistics)
			{
				if (pipesElement.IsExistSelection)
				{
					return pipesElement.SelectedFeatureCount;
				}
			}
			else
			{
				return pipesElement.FeatureCount;
			}
			
			return 0;
		}

		/// <summary>
		/// Add manholes counters
		/// </summary>
		/// <param name="isSelectionStatistics">True for selection</param>
		/// <returns>Count</returns>
		protected virtual int AddManholesCount(bool isSelectionStatistics)
		{
			// The structure must contain the manholes element, as there is no null check here.
			IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
			if (isSelectionStatistics)
			{
				if (manholesElement.IsExistSelection)
				{
					return manholesElement.SelectedFeatureCount;
				}
			}
			else
			{
				return manholesElement.FeatureCount;
			}
			
			return 0;
		}

		/// <summary>
		/// Add element counters
		/// </summary>
		/// <param name="element">The fog network element</param>
		/// <param name="isSelectionStatistics">True for selection</param>
		/// <returns>Count</returns>
		protected virtual int AddElementCount(IFogElement element, bool isSelectionStatistics)
		{
			int result = 0;
			// Missing or non-feature elements count as 0.
			if (element != null && element.IsFeatureLayer)
			{
				if (isSelectionStatistics)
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

			return result;
		}
	}
}
