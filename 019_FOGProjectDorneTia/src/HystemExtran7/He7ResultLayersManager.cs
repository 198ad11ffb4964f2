using FOG.Interfaces;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The result layers of a HystemExtran 7 project: dynamic layers take their values from the
    /// series of the current Extran result (see He7DynamicResultLayerConstructor).
    /// </summary>
    public sealed class He7ResultLayersManager : FogResultLayersManager
    {
        public He7ResultLayersManager(ICalveNia project)
            : base(project)
        {
            DynamicLayerConstructor = new He7DynamicResultLayerConstructor { Structure = project.Structure };
        }

        protected override bool CheckIfDynamicValuesExist(IFOGDynamicResultLayerInfo resultLayer)
        {
            return m_project.Structure.Simulation.ResultManager.SimulationResultExists;
        }
    }
}
