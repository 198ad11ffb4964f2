/*
 * Sets up the manhole object group for the Epanet project. The constructor registers the manhole
 * element, ties pipes, tanks, reservoirs, hydrants and connection points to manholes by ID field
 * and by geometry, and turns off simple creation and tabs. The base class calls the two overrides
 * to wrap existing manhole features as EpanetManholeObject instances and to get the group's
 * editing manager.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.Objects;


namespace FOG.Project.FOG4Epanet
{
    sealed class EpanetManholeObjectGroup : FogObjectGroup
    {
        #region Constructors

        public EpanetManholeObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            // Init must run first, because the settings and associations below build on the group
            // it registers.
            Init(project, groupFactory, this, StructureConstants.Manholes.ELEMENT_NAME, Resources.MANHOLE_GROUP_NAME, Resources.MANHOLE_EDITOR_NAME, StructureConstants.Manholes.MANHOLE_ID, StructureConstants.Manholes.MANHOLE_ID);
            CanSimpleCreate = false;
            NeedTabs = false;

            // The group also lists its own element name among its associated group names.
            m_associatedGroupNames.Add(StructureConstants.Manholes.ELEMENT_NAME);

            // Pipes relate through two fields, so a manhole matches a pipe as either its
            // from-manhole or its to-manhole.
            AddAssociatedGroup(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID, StructureConstants.Pipes.FROM_MANHOLE_ID, StructureConstants.Manholes.MANHOLE_ID, StructureConstants.Pipes.TO_MANHOLE_ID, fogGroupAssociationType.IsolateCascading);
            // Tanks, reservoirs, hydrants and connection points each relate through a single ID
            // field on their side.
            AddAssociatedGroup(EpanetStructureConstants.Tanks.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID, EpanetStructureConstants.Tanks.TANK_ID, fogGroupAssociationType.IsolateCascading);
            AddAssociatedGroup(StructureConstants.Reservoirs.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID, StructureConstants.Reservoirs.RESERVOIR_ID, fogGroupAssociationType.IsolateCascading);
            AddAssociatedGroup(EpanetStructureConstants.Hydrants.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID, EpanetStructureConstants.Hydrants.HYDRANT_ID, fogGroupAssociationType.IsolateCascading);
            AddAssociatedGroup(StructureConstants.ConnectionPoints.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, fogGroupAssociationType.IsolateCascading);

            // Pipes are lines, so they use a line-to-point link. The other four groups are point
            // features and use point-to-point links.
            LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME, fogGeometricallyLinkType.Line_To_Point_Manipulate_Line);
            LinkGeometry(EpanetStructureConstants.Tanks.ELEMENT_NAME, fogGeometricallyLinkType.Point_To_Point);
            LinkGeometry(StructureConstants.Reservoirs.ELEMENT_NAME, fogGeometricallyLinkType.Point_To_Point);
            LinkGeometry(EpanetStructureConstants.Hydrants.ELEMENT_NAME, fogGeometricallyLinkType.Point_To_Point);
            LinkGeometry(StructureConstants.ConnectionPoints.ELEMENT_NAME, fogGeometricallyLinkType.Point_To_Point);
        }

        #endregion

        #region Utilities

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            // The new object is built with this group and the stored m_project, not with the
            // objectGroup and project arguments.
            return new EpanetManholeObject(parentGroup, feature, this, m_project);
        }

        protected override IFogObjectGroupEditing InstantiateGroupEditingManager()
        {
            return new Objects.Manhole.EpanetManholeGroupEditing();
        }

        #endregion
    }
}
