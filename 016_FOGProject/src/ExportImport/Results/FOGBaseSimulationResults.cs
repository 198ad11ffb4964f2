/*
 * Empty abstract base; its protected constructor allows only derived instances.
 */
namespace FOG.Project.ExportImport.Results
{
    public abstract class FOGBaseSimulationResults
    {
        protected FOGBaseSimulationResults()
        {
        }
    }
}
