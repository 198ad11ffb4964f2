using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Objects;
using CalveNia.HE7Flooding2D.Structure;
using FOGResource = CalveNia.HE7Flooding2D.Properties.Resources;

namespace CalveNia.HE7Flooding2D.Objects.Boundary {
    /*
     * Subcatchment boundaries are the outside boundaries of subcatchments
     * - always appearing as the outside of subcatchments
     */
    /// <summary>
    /// Boundary object group
    /// </summary>
    internal class He7BoundaryObjectGroup : FogObjectGroup {
        /// <summary>
        /// Boundaries are keyed by NAME, unlike breaklines and buildings, which are keyed by OID.
        /// </summary>
        public He7BoundaryObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory) {
            Init(project, groupFactory, this, Flooding2DStructureConstants.Boundaries.ELEMENT_NAME,
                    FOGResource.BOUNDARY_GROUP_NAME, FOGResource.BOUNDARY_EDITOR_TITLE,
                    Flooding2DStructureConstants.Boundaries.NAME, null);
            // Edit for this should be custom
            CanSimpleCreate = false;
            // Registers the group under its own element name so that edits to that element are
            // tied back to this group.
            m_associatedGroupNames.Add(Flooding2DStructureConstants.Boundaries.ELEMENT_NAME);
        }

        /// <summary>
        /// Every feature read from the boundary layer is wrapped as a He7BoundaryObject.
        /// </summary>
        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project) {
            return new He7BoundaryObject(parentGroup, feature, objectGroup, project);
        }
    }
}
