using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.Results.ResultLayers;
using DorneTiaResources = FOG.Project.DorneTia.Properties.Resources;
using Units = FOG.Common.Properties.Resources;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The result layers of a HystemExtran 7 project: dynamic layers take their values from the
    /// series of the current Extran result (see He7DynamicResultLayerConstructor), the water levels
    /// of the manholes and the flows of the pipes.
    /// </summary>
    public sealed class He7ResultLayersManager : FogResultLayersManager
    {
        public const string WATER_LEVEL_LAYER = "WaterLevel";
        public const string FLOW_LAYER = "Flow";

        public He7ResultLayersManager(ICalveNia project)
            : base(project)
        {
            DynamicLayerConstructor = new He7DynamicResultLayerConstructor { Structure = project.Structure };
            AddDynamicLayer(WATER_LEVEL_LAYER, DorneTiaResources.RESULT_LAYER_MANHOLE_WATERLEVEL, Units.UNIT_M, MANHOLE_ELEMENT_NAME, HeTypeTimeSeries.tsLevel);
            AddDynamicLayer(FLOW_LAYER, DorneTiaResources.PIPE_FLOW_SHORT, Units.UNIT_L_S, PIPE_ELEMENT_NAME, HeTypeTimeSeries.tsFlow);
        }

        private void AddDynamicLayer(string name, string description, string unit, string elementName, HeTypeTimeSeries series)
        {
            Add(new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(name, description, string.Empty, unit),
                elementName, name, (int)series, null));
        }

        protected override bool CheckIfDynamicValuesExist(IFOGDynamicResultLayerInfo resultLayer)
        {
            return m_project.Structure.Simulation.ResultManager.SimulationResultExists;
        }
    }
}
