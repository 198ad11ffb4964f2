/*
 * Supplies the host with runoff source area types for the 2D flooding structure, grouped under
 * display names. GetAreaTypes reads the structure from the shared Fog2DStructureContext singleton.
 * It builds one area type for each of four elements: boundaries, buildings, measures and ground
 * class areas, each marked as not a site. It returns them as three name-to-list pairs in a fixed
 * order: boundaries alone, buildings together with measures under a combined name, and ground
 * class areas alone.
 */
using System.Collections.Generic;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D.AreaConstruction
{
    class AreaTypeProvider : IAreaTypeProvider
    {
        public PluginMethodType MethodType
        {
            get { return PluginMethodType.AreaTypes; }
        }

        public List<KeyValuePair<string, List<IFogRunoffSourceAreaType>>> GetAreaTypes()
        {
            var result = new List<KeyValuePair<string, List<IFogRunoffSourceAreaType>>>();
            // Each area type's Element is looked up in this structure by element name, so the
            // structure is expected to hold all four element names when the host calls this.
            var structure = Fog2DStructureContext.Instance.GetHystemExtran7Structure();

            var boundaryArea = new FOG.Project.Structure.FogRunoffSourceAreaType
            {
                IsSite = false,
                Element = structure[Flooding2DStructureConstants.Boundaries.ELEMENT_NAME],
                Name = Resources.BOUNDARY_TYPE
            };

            var buildingArea = new FOG.Project.Structure.FogRunoffSourceAreaType
            {
                IsSite = false,
                Element = structure[Flooding2DStructureConstants.Buildings.ELEMENT_NAME],
                Name = Resources.BUILDING_TYPE
            };
            var measureArea = new FOG.Project.Structure.FogRunoffSourceAreaType
            {
                IsSite = false,
                Element = structure[Flooding2DStructureConstants.Measures.ELEMENT_NAME],
                Name = Resources.MEASURE_TYPE
            };

            var groundclassArea = new FOG.Project.Structure.FogRunoffSourceAreaType
            {
                IsSite = false,
                Element = structure[Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME],
                Name = Resources.GROUNDCLASS_AREA_TYPE
            };

            var groupedBoundary = new List<IFogRunoffSourceAreaType> {boundaryArea};
            result.Add(new KeyValuePair<string, List<IFogRunoffSourceAreaType>>(Resources.BOUNDARY_TYPE, groupedBoundary));
            // Buildings and measures share one group, so the result has three entries for four
            // area types; the other two groups use their area type's own name as the key.
            var groupedBuilding = new List<IFogRunoffSourceAreaType>{buildingArea, measureArea};
            result.Add(new KeyValuePair<string, List<IFogRunoffSourceAreaType>>(Resources.BUILDING_AND_MEASURE_TYPE, groupedBuilding));
            var groupedgroundclass = new List<IFogRunoffSourceAreaType> { groundclassArea };
            result.Add(new KeyValuePair<string, List<IFogRunoffSourceAreaType>>(Resources.GROUNDCLASS_AREA_TYPE, groupedgroundclass));
            return result;
        }
    }
}
