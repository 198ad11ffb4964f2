/*
 * Pairs each consumer element name with the demand type id used for it: populations with
 * "Population", industries with "Industry" and meters with "Meter". The three pairs are held in a
 * public static readonly array, in the order listed here.
 */
using System.Collections.Generic;

namespace FOG.Project.FOG4Epanet.Catchment
{
	internal static class EpanetConsumerTypesDescription
	{
		private const string POPULATION_DEMAND_TYPE_ID = "Population";
		private const string INDUSTRY_DEMAND_TYPE_ID = "Industry";
		private const string METER_DEMAND_TYPE_ID = "Meter";

		/// <summary>
		/// A central location for configuring consumer feature classes. Structure should be:
		/// "&lt;Consumer Element Name&gt;;&lt;Type Name&gt;"
		/// </summary>
		public static readonly KeyValuePair<string, string>[] CONSUMER_ELEMENT_AND_TYPE_NAMES =
			new[]
			{
				new KeyValuePair<string, string>( EpanetStructureConstants.Populations.ELEMENT_NAME, POPULATION_DEMAND_TYPE_ID ),
				new KeyValuePair<string, string>( EpanetStructureConstants.Industries.ELEMENT_NAME, INDUSTRY_DEMAND_TYPE_ID ),
				new KeyValuePair<string, string>( EpanetStructureConstants.Meters.ELEMENT_NAME, METER_DEMAND_TYPE_ID )
			};
	}
}
