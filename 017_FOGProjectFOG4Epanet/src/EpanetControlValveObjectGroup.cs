/*
 * Declares the group that manages control-valve objects as dependents of pipes. The constructor
 * registers the element, display names and key field, and makes Pipes the parent group. It links
 * each valve one-to-one to a pipe by matching CONTROL_VALVE_ID to PIPE_ID, and ties valve geometry
 * to the pipe by length. The two factory overrides build EpanetControlValveObject from a stored
 * feature or from a parent pipe, and the editing override supplies the group's editing manager.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

using FOG.Project.Objects;
using FOG.Project.FOG4Epanet.Objects;
using FOG.Project.FOG4Epanet.Objects.ControlValve;

/// <summary>
/// FOG4Epanet ControlValveObject.
/// </summary>
namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// EpanetControlValveObjectGroup
    /// </summary>
    internal sealed class EpanetControlValveObjectGroup : FogObjectGroup
    {
        #region Constructors

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="project"></param>
        /// <param name="groupFactory"></param>
        public EpanetControlValveObjectGroup(ICalveNia project,
                                           IFogObjectGroupFactory groupFactory)
        {

            // Both key arguments are CONTROL_VALVE_ID, the same field the association below
            // matches against PIPE_ID.
            Init(project, groupFactory, this,
                EpanetStructureConstants.ControlValves.ELEMENT_NAME,
                FOG.Project.FOG4Epanet.Properties.Resources.CONTROL_VALVE_GROUP_NAME,
                FOG.Project.FOG4Epanet.Properties.Resources.CONTROL_VALVE_EDITOR_TITLE,
                EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID,
                EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID);

            ParentGroupName = StructureConstants.Pipes.ELEMENT_NAME;
            CanSimpleCreate = true;
            // Caps the object count at one, in line with the one-to-one pipe association below.
            MaxCountObjects = 1;

            NeedTabs = false;

            // The group lists its own element among its associated group names.
            m_associatedGroupNames.Add(EpanetStructureConstants.ControlValves.ELEMENT_NAME);

            // Joins valves to pipes on CONTROL_VALVE_ID = PIPE_ID.
            // EpanetControlValveObject.SetValueNoValidation keeps these equal by copying the valve
            // ID onto the parent pipe.
            AddAssociatedGroup(StructureConstants.Pipes.ELEMENT_NAME,
                               EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID,
                               StructureConstants.Pipes.PIPE_ID,
                               fogGroupAssociationType.OneToOne);

            //Configure Geometry Link
            LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME,
                         fogGeometricallyLinkType.Length);
        }

        #endregion //Constructors

        #region Private Methods

        protected override IFogObject CreateObjectAsExisting(String parentGroup,
                                                           IFeature feature,
                                                           IFogObjectGroup objectGroup,
                                                           ICalveNia project)
        {
            // Builds a valve from a stored feature, passing this group and the group's own project
            // reference.
            return new EpanetControlValveObject(parentGroup, feature, this, m_project);
        }

        protected override IFogObject CreateNewDependentObject(IFogObject parentObject,
                                                  IFogObjectGroup objectGroup,
                                                  ICalveNia project)
        {
            // Builds a new valve under a parent pipe; that constructor also copies the pipe's data
            // origin onto the valve.
            return new EpanetControlValveObject(parentObject, this, m_project);
        }

        /// <summary>
        /// InstantiateGroupEditingManager.
        /// </summary>
        /// <returns></returns>
        protected override IFogObjectGroupEditing InstantiateGroupEditingManager()
        {
            return new EpanetControlValveGroupEditing();
        }

        #endregion

    }//class EpanetControlValveObjectGroup
}//namespace FOG.Project.FOG4Epanet
