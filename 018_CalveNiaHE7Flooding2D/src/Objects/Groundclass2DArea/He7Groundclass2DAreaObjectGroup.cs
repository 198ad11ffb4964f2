using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Objects;
using FOG.Project.SpecificObjects.Parameters;


namespace CalveNia.HE7Flooding2D.Objects.Groundclass2DArea
{
    /// <summary>
    /// Object group implementation - section from PSS Wizard.
    /// </summary>
    class He7Groundclass2DAreaObjectGroup : FogObjectGroup
    {   
        /// <summary>
        /// Initializes the state of the object group.
        /// </summary>
        /// <param name="project">Contains the project to which the current object group will be associated to.</param>        
        /// <param name="groupFactory">Contains the factory, which owns the current object group.</param>
        public He7Groundclass2DAreaObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            // The OID field is passed as the key field of this group.
            Init(
                project,
                groupFactory,                
                this,
                CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME,
                CalveNia.HE7Flooding2D.Properties.Resources.GROUNDCLASS_2D_AREA_GROUP_NAME,
                CalveNia.HE7Flooding2D.Properties.Resources.GROUNDCLASS_2D_AREA_EDITOR_TITLE,
                CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.GroundclassAreas.OID);

            // Simple creation is switched off for ground class areas.
            CanSimpleCreate = false;
            // The group registers its own element name as an associated group.
            m_associatedGroupNames.Add(CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME);
        }

        /// <inheritdoc />
        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            // Existing features are wrapped as ground class area objects that belong to this
            // group.
            return new He7Groundclass2DAreaObject(parentGroup, feature, objectGroup, project);
        }     
    }    
}
