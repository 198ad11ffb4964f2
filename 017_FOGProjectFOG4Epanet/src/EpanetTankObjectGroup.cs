/*
 * Sets up the tank group as an extension of the manhole group. Each tank is keyed by TANK_ID, tied
 * to a manhole through MANHOLE_ID, and snapped to the manhole's geometry, and the object limit is
 * one. The overrides create EpanetTankObject instances either for existing features or as
 * dependents of a parent manhole, and they supply a tank-specific group editing manager.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.Objects;
using FOG.Project.FOG4Epanet.Objects.Tank;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetTankObjectGroup : FogObjectGroup
    {

        public EpanetTankObjectGroup(ICalveNia project,
            IFogObjectGroupFactory groupFactory)
        {
            // Init takes the element name, the resource group name and editor title, and TANK_ID
            // for both key-name arguments.
            Init(project, groupFactory,
                this,
                EpanetStructureConstants.Tanks.ELEMENT_NAME,
                Resources.TANK_GROUP_NAME,
                Resources.TANK_EDITOR_TITLE,
                EpanetStructureConstants.Tanks.TANK_ID,
                EpanetStructureConstants.Tanks.TANK_ID);
            this.ParentGroupName = StructureConstants.Manholes.ELEMENT_NAME;
            this.CanSimpleCreate = true;
            this.MaxCountObjects = 1;
            this.NeedTabs = false;
            m_associatedGroupNames.Add(EpanetStructureConstants.Tanks.ELEMENT_NAME);
            // The EXTEND association pairs the tank's TANK_ID with the manhole's MANHOLE_ID, the
            // same pair used by the secondary key link in EpanetTankObject.
            AddAssociatedGroup(
                StructureConstants.Manholes.ELEMENT_NAME,
                EpanetStructureConstants.Tanks.TANK_ID,
                StructureConstants.Manholes.MANHOLE_ID,
                fogGroupAssociationType.EXTEND);
            // SNAP_TO ties the tank geometry to the manhole element's geometry.
            LinkGeometry(
                StructureConstants.Manholes.ELEMENT_NAME,
                fogGeometricallyLinkType.SNAP_TO);
        }

        /// <summary>
        /// Both factory overrides pass this group and m_project instead of the objectGroup and
        /// project arguments they receive.
        /// </summary>
        protected override IFogObject CreateObjectAsExisting(string parentGroup,
            IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new EpanetTankObject(parentGroup,
                feature, this, m_project);
        }

        protected override IFogObject CreateNewDependentObject(IFogObject parentObject,
            IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new EpanetTankObject(parentObject, this, m_project);
        }

        protected override IFogObjectGroupEditing InstantiateGroupEditingManager()
        {
            return new EpanetTankGroupEditing();
        }
    }
}
