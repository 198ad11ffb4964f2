/*
 * Wraps breakline features as He7BreaklineObject instances for the editor. The constructor sets
 * the element, resource titles and key field once, and the base class then calls
 * CreateObjectAsExisting for each existing feature.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Objects;
using CalveNia.HE7Flooding2D.Structure;
using FOGResource = CalveNia.HE7Flooding2D.Properties.Resources;

namespace CalveNia.HE7Flooding2D.Objects.Breakline {
    internal class He7BreaklineObjectGroup : FogObjectGroup {
        public He7BreaklineObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory) {
            // The key field is the OID constant rather than a name field, which matches
            // He7BreaklineObject setting m_usesOidAsId.
            Init(project, groupFactory, this, Flooding2DStructureConstants.Breaklines.ELEMENT_NAME,
                    FOGResource.BREAKLINE_GROUP_NAME, FOGResource.BREAKLINE_EDITOR_TITLE, 
                    Flooding2DStructureConstants.Breaklines.OID, null);
            // Edit for this should be custom
            CanSimpleCreate = false;
            m_associatedGroupNames.Add(Flooding2DStructureConstants.Breaklines.ELEMENT_NAME);
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project) {
            return new He7BreaklineObject(parentGroup, feature, objectGroup, project);
        }
    }
}
