/*
 * Supplies the HystemExtran 7 parts of the network statistics the base constructor builds. These
 * are which elements and areas are counted under which layer names, the total pipe length, the
 * summed building and road areas, and the inhabitant count. Each figure is read through a search
 * cursor at call time, so it follows the stored features. Results are keyed by an element's layer
 * name, or by its internal name when the layer name is null.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Network;
using CommonResources = FOG.Common.Properties.Resources;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// Network statistics of a HystemExtran 7 project: counts of the network elements and areas,
    /// the total pipe length and the building and road areas.
    /// </summary>
    public sealed class He7NetworkStatisticsConstructor : HeCoreNetworkStatisticsConstructor
    {
        protected override void InitializeElementNumberStatistics()
        {
            // Each entry pairs an element of the structure with the layer name its count is shown
            // under.
            m_elementsNumberGroupItemsMapping = new Dictionary<string, string>
            {
                { StructureConstants.Manholes.ELEMENT_NAME, CommonResources.LAYER_NAME_MANHOLE },
                { StructureConstants.Pipes.ELEMENT_NAME, CommonResources.LAYER_NAME_PIPE },
                { He7StructureConstants.Weirs.ELEMENT_NAME, CommonResources.LAYER_NAME_WEIR },
                { StructureConstants.Pumps.ELEMENT_NAME, CommonResources.LAYER_NAME_PUMP },
                { He7StructureConstants.Orifices.ELEMENT_NAME, CommonResources.LAYER_NAME_ORIFICE },
                { He7StructureConstants.Outlets.ELEMENT_NAME, CommonResources.LAYER_NAME_OUTLET },
                { He7StructureConstants.Basins.ELEMENT_NAME, CommonResources.LAYER_NAME_BASIN },
            };
        }

        protected override void InitializeAreaNumberStatistics()
        {
            // The same pairing for the area elements. Buildings and roads also get their summed
            // areas in AddBuildingsRoadsAreas.
            m_areasNumberGroupItemsMapping = new Dictionary<string, string>
            {
                { StructureConstants.Catchments.ELEMENT_NAME, CommonResources.LAYER_NAME_CATCHMENT },
                { He7StructureConstants.Buildings.ELEMENT_NAME, CommonResources.LAYER_NAME_BUILDING },
                { He7StructureConstants.Roads.ELEMENT_NAME, CommonResources.LAYER_NAME_ROAD },
                { He7StructureConstants.Greens.ELEMENT_NAME, CommonResources.LAYER_NAME_GREEN },
                { He7StructureConstants.Waters.ELEMENT_NAME, CommonResources.LAYER_NAME_WATER },
            };
        }

        /// <summary>
        /// The total length of the pipes (all of them, or the selected ones).
        /// </summary>
        protected override IDictionary<string, object> HydraulicInformationStatistics()
        {
            IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            double length = 0;
            using (var cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureClass, null, true))
            {
                foreach (IFeature pipe in cursor.Features)
                {
                    // A pipe's stored LENGTH counts wherever it is set, and only a null falls back
                    // to the shape's curve length. For example, a stored 12.0 wins over a drawn
                    // length of 12.4.
                    length += pipes.GetNullableRowValue<double>(pipe, StructureConstants.Pipes.LENGTH)
                              ?? ((ICurve)pipe.Shape).Length;
                }
            }
            return new Dictionary<string, object> { { pipes.LayerName ?? pipes.InternalName, length } };
        }

        /// <summary>
        /// Adds the summed areas of the buildings and the roads.
        /// </summary>
        protected override void AddBuildingsRoadsAreas(IDictionary<string, object> areasNumberGroup)
        {
            foreach (string name in new[] { He7StructureConstants.Buildings.ELEMENT_NAME, He7StructureConstants.Roads.ELEMENT_NAME })
            {
                IFogElement element = Structure[name];
                // Each entry overwrites any value already under that key in the group.
                areasNumberGroup[element.LayerName ?? element.InternalName] = SumOfAreas(element);
            }
        }

        private static double SumOfAreas(IFogElement element)
        {
            double area = 0;
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, null, true))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    var polygon = feature.Shape as IArea;
                    // Features whose shape is null or not an area add nothing.
                    if (polygon != null)
                    {
                        area += polygon.Area;
                    }
                }
            }
            return area;
        }

        /// <summary>
        /// Inhabitants: each area times the density given under the same key.
        /// </summary>
        protected override double CalculateInhabitantsByAreasAndDensities(Dictionary<string, double> densities, Dictionary<string, double> areas)
        {
            // Area keys without a density are left out instead of failing. For example, areas {A:
            // 200, B: 50} with densities {A: 0.05} give 10, and empty areas give 0.
            return areas.Where(area => densities.ContainsKey(area.Key)).Sum(area => area.Value * densities[area.Key]);
        }
    }
}
