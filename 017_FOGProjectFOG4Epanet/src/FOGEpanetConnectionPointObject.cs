/*
 * Defines the connection point object, which holds demand factor and sign, pipe volume, pipe
 * factor and allocated user demand as typed properties. One constructor builds it from an existing
 * feature and the other from a parent object. Both run the same property setup, so either path
 * yields the same property set.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using System;

namespace FOG.Project.FOG4Epanet
{
	internal sealed class FOGEpanetConnectionPointObject : FogObject
	{
		public FOGEpanetConnectionPointObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project) : base(parentGroup, feature, objectGroup, project)
		{
			this.Initialize();
		}

		public FOGEpanetConnectionPointObject(IFogObject parentObject, IFogObjectGroup objectGroup, ICalveNia project) : base(parentObject, objectGroup, project)
		{
			this.Initialize();
		}

		private void Initialize()
		{
			// The connection point ID is a secondary key tied to the manhole ID of the manholes
			// element.
			base.AddProperty(new SecondaryKeyProperty(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, FogObjectPropertyType.String, StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID));
			base.AddProperty(new InternalProperty(EpanetStructureConstants.ConnectionPoints.DEMAND_FACTOR, FogObjectPropertyType.Double));
			base.AddProperty(new InternalProperty(EpanetStructureConstants.ConnectionPoints.DEMAND_SIGN, FogObjectPropertyType.Integer));
			base.AddProperty(new InternalProperty(EpanetStructureConstants.ConnectionPoints.PIPE_VOLUME, FogObjectPropertyType.Double));
			base.AddProperty(new InternalProperty(EpanetStructureConstants.ConnectionPoints.PIPE_FACTOR, FogObjectPropertyType.Double));
			base.AddProperty(new InternalProperty(EpanetStructureConstants.ConnectionPoints.SUM_ALLOCATED_USER_DEMAND, FogObjectPropertyType.Double));
			// Runs after all six properties are added.
			base.InitReplacingNulls();
		}

		protected override IFogObjectControl InstantiateControl()
		{
			// No editor control is created for connection points.
			return null;
		}
	}
}
