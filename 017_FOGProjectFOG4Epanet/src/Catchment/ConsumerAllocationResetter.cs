/*
 * Deletes the demand node rows created for the given consumers. Only rows whose DEMAND_TYPE is
 * Population, Industry or Meter and whose CONSUMER_ID is in the list are removed, so demand nodes
 * of other types stay. Structure must be set before the call.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Catchment
{
	internal class ConsumerAllocationResetter
	{
		public IFogStructure Structure { get; set; }

		public void ResetAllocatedConsumers(IEnumerable<string> consumerIds)
		{
			var demands = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];

			var connections = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

			var typeCondition = FogQueryConstructor.IdFieldInList(demands, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE,
			                                   new[]
				                                   {
					                                   "Population", "Industry", "Meter"
				                                   });

			var consumerCondition = FogQueryConstructor.IdFieldInList(demands,
			                                       EpanetStructureConstants.DemandNodeTable.CONSUMER_ID, consumerIds);

			var allocationCondition = FogQueryConstructor.And(typeCondition, consumerCondition);

			IQueryFilter deleteNodes = GdbUtils.CreateQueryFilter(string.Empty, allocationCondition);
			// Each row matched by the combined condition is deleted as the update cursor visits
			// it.
			using (var update = FOGCursor.MakeUpdateCursor(demands.ESRIFeatureClass, deleteNodes))
			{
				foreach (IFeature feature in update.Features)
				{
					update.DeleteCurrent();
				}
			}
		}
	}
}
