/*
 * Status report. It asks the current results for the status report path inside the result
 * directory. BaseEpanetReport opens that file in Notepad only when the path is non-empty and the
 * file exists.
 */
using FOG.Interfaces;
using Properties1 = FOG.Project.FOG4Epanet.Properties;

namespace FOG.Project.FOG4Epanet.ExportImport.ResultsManager.ResultReports
{
    internal class StatusReport : BaseEpanetReport
    {
        #region Constructors

        public StatusReport(ICalveNia project) : base(project)
        {
            m_name = "Status Report";
            m_caption = Properties1.Resources.STATUS_REPORT_CAPTION;
        }

        #endregion

        #region Overrides of BaseEpanetReport

        protected override string GetReportFilePath(EpanetSimulationResults currentResults,
                                                    string resultDirectory)
        {
            return currentResults.GetStatusReportPath(resultDirectory);
        }

        #endregion
    }
}
