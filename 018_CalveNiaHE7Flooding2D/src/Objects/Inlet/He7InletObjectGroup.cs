using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Objects;


namespace CalveNia.HE7Flooding2D.Objects.Inlet
{
    /// <summary>
    /// Object group implementation - section from Wizard -module HE7.
    /// </summary>
    class He7InletObjectGroup : FogObjectGroup
    {
        /// <summary>
        /// The Structure of this project that will be accessed, like <see cref="HystemExtran7Structure"/>.
        /// </summary>
        IFogStructure m_structure;

        /// <summary>
        /// Initializes the state of the inlet object group.
        /// </summary>
        /// <param name="project">Contains the project to which the current object group will be associated to.</param>        
        /// <param name="groupFactory">Contains the factory, which owns the current object group.</param>
        public He7InletObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            Init(
                project,
                groupFactory,
                this,
                CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.Inlets.ELEMENT_NAME,
                CalveNia.HE7Flooding2D.Properties.Resources.INLET_GROUP_NAME,
                CalveNia.HE7Flooding2D.Properties.Resources.INLET_EDITOR_TITLE,
                CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.Inlets.NAME);

            // Simple creation is switched off for inlets.
            CanSimpleCreate = false;
            m_associatedGroupNames.Add(CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.Inlets.ELEMENT_NAME);

            // The structure is taken from the shared 2D structure context when the group is built.
            m_structure = Fog2DStructureContext.Instance.Structure;
        }

        /// <inheritdoc />
        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new He7InletObject(parentGroup, feature, objectGroup, project);
        }

        /// <inheritdoc />
        protected override IFogObjectGroupEditing InstantiateGroupEditingManager()
        {
            // Supplies the editing manager that rebuilds connection lines after a save that
            // changed a manhole link.
            return new He7InletGroupEditing();
        }
    }
}
