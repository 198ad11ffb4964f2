/*
 * Energy report. It takes its file path from GetEnergyReportPath on the current results, inside
 * the result directory. BaseEpanetReport opens that file once it exists.
 */
using FOG.Interfaces;
using Properties1 = FOG.Project.FOG4Epanet.Properties;

namespace FOG.Project.FOG4Epanet.ExportImport.ResultsManager.ResultReports
{
    internal class EnergyReport : BaseEpanetReport
    {
        #region Constructors

        public EnergyReport(ICalveNia project) : base(project)
        {
            m_name = "Energy Report";
            m_caption = Properties1.Resources.ENERGY_REPORT_CAPTION;
        }

        #endregion

        protected override string GetReportFilePath(EpanetSimulationResults currentResults,
                                                    string resultDirectory)
        {
            return currentResults.GetEnergyReportPath(resultDirectory);
        }
    }
}
