/*
 * Defines the catchment object, whose fields are registered as typed internal properties in the
 * constructor. These fields are the ID, a comment and several demand values. The pattern zone ID
 * is bound to a lookup over time series IDs. Null replacement runs once, after every property has
 * been added.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using System;

namespace FOG.Project.FOG4Epanet
{
	internal sealed class FOGEpanetCatchmentObject : FogObject
	{
		public FOGEpanetCatchmentObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project) : base(parentGroup, feature, objectGroup, project)
		{
			this.Initialize();
		}

		private void Initialize()
		{
			InternalProperty internalProperty;
			base.AddProperty(new InternalProperty(StructureConstants.Catchments.CATCHMENT_ID, FogObjectPropertyType.String));
			base.AddProperty(new InternalProperty(EpanetStructureConstants.Catchments.COMMENT, FogObjectPropertyType.String));
			base.AddProperty(new InternalProperty(EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF, FogObjectPropertyType.Double));
			base.AddProperty(new InternalProperty(EpanetStructureConstants.Catchments.SUM_ALLOCATED_AND_USER_DEMAND, FogObjectPropertyType.Double));
			base.AddProperty(new InternalProperty(EpanetStructureConstants.Catchments.SUM_DISTRIBUTED_DEMAND, FogObjectPropertyType.Double));
			base.AddProperty(new InternalProperty(EpanetStructureConstants.Catchments.TOTAL_DEMAND, FogObjectPropertyType.Double));
			// Values of the pattern zone ID property are looked up against the time series
			// element, keyed by its time series ID.
			PropertyLookupTable propertyLookupTable = new PropertyLookupTable(StructureConstants.TimeSeries.ELEMENT_NAME, StructureConstants.TimeSeries.TIME_SERIES_ID);
			internalProperty = new InternalProperty(EpanetStructureConstants.Catchments.PATTERN_ZONE_ID, FogObjectPropertyType.String)
			{
				LookupTable = propertyLookupTable
			};
			base.AddProperty(internalProperty);
			base.AddProperty(new InternalProperty(EpanetStructureConstants.Catchments.USE_CALCULATED_TOTAL_DEMAND, FogObjectPropertyType.Boolean));
			// Runs last, once every property above is registered.
			base.InitReplacingNulls();
		}

		protected override IFogObjectControl InstantiateControl()
		{
			// No editor control is created for catchment objects.
			return null;
		}
	}
}
