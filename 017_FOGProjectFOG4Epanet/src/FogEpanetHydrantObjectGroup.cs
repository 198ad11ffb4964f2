/*
 * Builds the group that holds hydrant objects and tells the base FogObjectGroup how to create
 * them. The constructor sets everything through base members: names and captions, manholes as the
 * parent group, a limit of one object, a one-to-one link from HYDRANT_ID to MANHOLE_ID, and a
 * shallow geometry link to manholes. Each factory override maps to one of the two hydrant object
 * constructors.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class FOGEpanetHydrantObjectGroup : FOG.Project.Objects.FogObjectGroup
    {
        #region Object Members
        public FOGEpanetHydrantObjectGroup(FOG.Interfaces.ICalveNia project, FOG.Interfaces.IFogObjectGroupFactory groupFactory)
        {
            //Do Base Init
            base.Init(project, groupFactory, this, EpanetStructureConstants.Hydrants.ELEMENT_NAME,
                FOG.Project.FOG4Epanet.Properties.Resources.HYDRANT_GROUP_NAME,
                FOG.Project.FOG4Epanet.Properties.Resources.HYDRANT_EDITOR_TITLE,
                EpanetStructureConstants.Hydrants.HYDRANT_ID,
                EpanetStructureConstants.Hydrants.HYDRANT_ID);
            //change parentGroupName
            base.ParentGroupName = FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME;
            //Change Create settings
            base.CanSimpleCreate = true;
            // Caps the object count at 1, set together with the OneToOne manhole association
            // below.
            base.MaxCountObjects = 1;
            //Change Gui settings
            base.NeedTabs = false;
            //Modify associated groups
            m_associatedGroupNames.Add(EpanetStructureConstants.Hydrants.ELEMENT_NAME);
            // Joins this group's HYDRANT_ID to the manhole group's MANHOLE_ID.
            base.AddAssociatedGroup(FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME,
                EpanetStructureConstants.Hydrants.HYDRANT_ID, FOG.Interfaces.StructureConstants.Manholes.MANHOLE_ID,
                FOG.Interfaces.fogGroupAssociationType.OneToOne);
            //Link geometry
            base.LinkGeometry(FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME, FOG.Interfaces.fogGeometricallyLinkType.Shallow);
        }
        protected override FOG.Interfaces.IFogObject CreateObjectAsExisting(string parentGroup, ESRI.ArcGIS.Geodatabase.IFeature feature, FOG.Interfaces.IFogObjectGroup objectGroup,
            FOG.Interfaces.ICalveNia project)
        {
            // Passes this group and the stored m_project rather than the objectGroup and project
            // arguments.
            return new FOGEpanetHydrantObject(parentGroup, feature, this, m_project);
        }
        protected override FOG.Interfaces.IFogObject CreateNewDependentObject(FOG.Interfaces.IFogObject parentObject, FOG.Interfaces.IFogObjectGroup objectGroup,
            FOG.Interfaces.ICalveNia project)
        {
            // New dependent objects go through the parent-object constructor, so they get the 10.5
            // EMITTER_COEFF default.
            return new FOGEpanetHydrantObject(parentObject, this, m_project);
        }
        #endregion
    }
}
