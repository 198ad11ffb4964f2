/*
 * Wraps building features as He7Building2DObject instances. It uses the same setup as the
 * breakline group, but with the Buildings constants and resource strings, and the objects it
 * creates show a control whose segment class combobox is disabled.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Objects;
using CalveNia.HE7Flooding2D.Structure;
using FOGResource = CalveNia.HE7Flooding2D.Properties.Resources;

namespace CalveNia.HE7Flooding2D.Objects.Building2D {
    internal class He7Building2DObjectGroup : FogObjectGroup {
        public He7Building2DObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory) {
            // Keyed by OID because the building object sets m_usesOidAsId and has no name
            // property.
            Init(project, groupFactory, this, Flooding2DStructureConstants.Buildings.ELEMENT_NAME,
                    FOGResource.BUILDING_GROUP_NAME, FOGResource.BUILDING_EDITOR_TITLE, 
                    Flooding2DStructureConstants.Buildings.OID, null);
            // Edit for this should be custom
            CanSimpleCreate = false;
            m_associatedGroupNames.Add(Flooding2DStructureConstants.Buildings.ELEMENT_NAME);
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project) {
            return new He7Building2DObject(parentGroup, feature, objectGroup, project);
        }
    }
}
