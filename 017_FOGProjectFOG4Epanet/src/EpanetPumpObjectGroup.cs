/*
 * Defines the group that holds pump objects, each at most one per parent pipe, placed on the
 * pipe's geometry and keyed to the pipe's ID. The group's factory methods build EpanetPumpObject
 * instances for stored features and for new pumps added to a pipe. After a delete, it removes the
 * control statements of the deleted pumps and then runs the base delete handling.
 */
using System.Linq;

using FOG.Common;
using FOG.Interfaces;

using FOG.Project.Objects;
using ESRI.ArcGIS.Geodatabase;

using System.Collections.Generic;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetPumpObjectGroup : FogObjectGroup
    {
        #region constructor

        /// <summary>
        /// Registers the pump element under the pump ID, then ties the group to pipes as their
        /// dependent child.
        /// </summary>
        public EpanetPumpObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            Init(project, groupFactory, this, StructureConstants.Pumps.ELEMENT_NAME,
                Properties.Resources.PUMP_GROUP_NAME, Properties.Resources.PUMP_EDITOR_TITLE, StructureConstants.Pumps.PUMP_ID, StructureConstants.Pumps.PUMP_ID);
            this.ParentGroupName = StructureConstants.Pipes.ELEMENT_NAME;

            this.CanSimpleCreate = true;
            // A pipe carries at most one pump.
            this.MaxCountObjects = 1;
            this.NeedTabs = false;
            m_associatedGroupNames.Add(StructureConstants.Pumps.ELEMENT_NAME);

            // The pump's ID matches its parent pipe's ID, which is why EpanetPumpObject copies ID
            // changes onto the pipe.
            this.AddAssociatedGroup(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pumps.PUMP_ID, StructureConstants.Pipes.PIPE_ID, fogGroupAssociationType.ObjectParent);
            // A pump's ends are the ends of its parent pipe, so it has no separate geometry to
            // place.
            this.LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME, fogGeometricallyLinkType.EndsSameAsParent);

        }
        #endregion constructor

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            // Uses this group and m_project rather than the objectGroup and project parameters.
            return new EpanetPumpObject(parentGroup, feature, this, m_project);
        }
        protected override IFogObject CreateNewDependentObject(IFogObject parentObject, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new EpanetPumpObject(parentObject, this, m_project);
        }
        /// <summary>
        /// Control statements are keyed by pump ID, so deleted entries with an empty ID are
        /// skipped; a null or empty list goes straight to the base.
        /// </summary>
        protected override void OnAfterDelete(IFOGGroupObjectNamesList objectNamesToDelete)
        {
            if (objectNamesToDelete != null && objectNamesToDelete.Count > 0)
            {
                IEnumerable<string> namesToDeleteControlStatements =
                    objectNamesToDelete
                        .Where(objectName => !string.IsNullOrEmpty(objectName.ID))
                        .Select(objectName => objectName.ID);
                FOGEpanetControlStatement.DeleteSystemControlStatements(m_project.Structure, namesToDeleteControlStatements);
            }
            base.OnAfterDelete(objectNamesToDelete);
        }
        protected override IFogObjectGroupEditing InstantiateGroupEditingManager()
        {
            return new Objects.Pump.EpanetPumpGroupEditing();
        }
    }
}
