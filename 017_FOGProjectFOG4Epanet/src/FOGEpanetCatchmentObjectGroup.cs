/*
 * Registers the catchment group under the catchments element, keyed by catchment ID, with simple
 * creation turned off. It builds a FOGEpanetCatchmentObject for each existing feature.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
	internal sealed class FOGEpanetCatchmentObjectGroup : FogRunoffSourceAreaObjectGroup
	{
		public FOGEpanetCatchmentObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
		{
			base.Init(project, groupFactory, this, StructureConstants.Catchments.ELEMENT_NAME, Properties.Resources.CATCHMENT_GROUP_NAME, Properties.Resources.CATCHMENT_EDITOR_TITLE, StructureConstants.Catchments.CATCHMENT_ID, StructureConstants.Catchments.CATCHMENT_ID);
			base.CanSimpleCreate = false;
			this.m_associatedGroupNames.Add(StructureConstants.Catchments.ELEMENT_NAME);
		}

		protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
		{
			// The group and project arguments are not used; this group and its own project are
			// passed instead.
			return new FOGEpanetCatchmentObject(parentGroup, feature, this, this.m_project);
		}
	}
}
