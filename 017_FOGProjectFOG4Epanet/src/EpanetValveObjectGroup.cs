/*
 * Sets up the valve group as an extension of the pipe group, built the same way as the tank group.
 * It is keyed by VALVE_ID, tied to pipes through PIPE_ID, and limited to one object. Its geometry
 * is derived from the pipe rather than snapped to it. The two factory overrides build
 * EpanetValveObject instances for existing features or under a parent pipe, and no group editing
 * manager is supplied here.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetValveObjectGroup : FogObjectGroup
    {

        public EpanetValveObjectGroup(ICalveNia project,
            IFogObjectGroupFactory groupFactory)
        {
            // Init receives the element name, the resource group name and editor title, and
            // VALVE_ID for both key-name arguments.
            Init(project, groupFactory,
                this,
                EpanetStructureConstants.Valves.ELEMENT_NAME,
                Resources.VALVE_GROUP_NAME,
                Resources.VALVE_EDITOR_TITLE,
                EpanetStructureConstants.Valves.VALVE_ID,
                EpanetStructureConstants.Valves.VALVE_ID);
            this.ParentGroupName = StructureConstants.Pipes.ELEMENT_NAME;
            this.CanSimpleCreate = true;
            this.MaxCountObjects = 1;
            this.NeedTabs = false;
            m_associatedGroupNames.Add(EpanetStructureConstants.Valves.ELEMENT_NAME);
            // The EXTEND association pairs VALVE_ID with the pipe's PIPE_ID.
            AddAssociatedGroup(
                StructureConstants.Pipes.ELEMENT_NAME,
                EpanetStructureConstants.Valves.VALVE_ID,
                StructureConstants.Pipes.PIPE_ID,
                fogGroupAssociationType.EXTEND);
            // Uses DERIVED, whereas the tank group uses SNAP_TO against the manhole.
            LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME,
                fogGeometricallyLinkType.DERIVED);
        }

        /// <summary>
        /// Both factory overrides pass this group and m_project instead of their objectGroup and
        /// project arguments.
        /// </summary>
        protected override IFogObject CreateObjectAsExisting(string parentGroup,
            IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new EpanetValveObject(parentGroup,
                feature, this, m_project);
        }

        protected override IFogObject CreateNewDependentObject(IFogObject parentObject,
            IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new EpanetValveObject(parentObject, this, m_project);
        }
    }
}
