/*
 * Configures the connection point group as a dependent of manholes. Each manhole has at most one
 * connection point, associated one-to-one by ID and sharing its geometry. New dependents are built
 * from a parent object, and existing ones from a feature.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
	internal sealed class FOGEpanetConnectionPointObjectGroup : FOGBaseConnectionPointObjectGroup
	{
		public FOGEpanetConnectionPointObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
		{
			base.Init(project, groupFactory, this, StructureConstants.ConnectionPoints.ELEMENT_NAME, Properties.Resources.CONNECTION_POINT_GROUP_NAME, Properties.Resources.CONNECTION_POINT_EDITOR_TITLE, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);
			base.ParentGroupName = StructureConstants.Manholes.ELEMENT_NAME;
			base.CanSimpleCreate = false;
			base.MaxCountObjects = 1;
			base.NeedTabs = false;
			this.m_associatedGroupNames.Add(StructureConstants.ConnectionPoints.ELEMENT_NAME);
			// The connection point ID on this group matches the manhole ID on the manholes group.
			base.AddAssociatedGroup(StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, StructureConstants.Manholes.MANHOLE_ID, fogGroupAssociationType.OneToOne);
			// The point is geometrically linked to its manhole as the same geometry.
			base.LinkGeometry(StructureConstants.Manholes.ELEMENT_NAME, fogGeometricallyLinkType.SameGeometry);
		}

		protected override IFogObject CreateNewDependentObject(IFogObject parentObject, IFogObjectGroup objectGroup, ICalveNia project)
		{
			// The passed group and project are not used; this group and its own project go to the
			// new object.
			return new FOGEpanetConnectionPointObject(parentObject, this, this.m_project);
		}

		protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
		{
			return new FOGEpanetConnectionPointObject(parentGroup, feature, this, this.m_project);
		}
	}
}
