/*
 * Reaction report. It takes its file path from GetReactionReportPath on the current results,
 * inside the result directory. BaseEpanetReport then opens the file in Notepad if it exists.
 */
using FOG.Interfaces;
using Properties1 = FOG.Project.FOG4Epanet.Properties;

namespace FOG.Project.FOG4Epanet.ExportImport.ResultsManager.ResultReports
{
    internal class ReactionReport : BaseEpanetReport
    {
        #region Constructors

        public ReactionReport(ICalveNia project) : base(project)
        {
            m_name = "Reaction Report";
            m_caption = Properties1.Resources.REACTION_REPORT_CAPTION;
        }

        #endregion

        protected override string GetReportFilePath(EpanetSimulationResults currentResults,
                                                    string resultDirectory)
        {
            return currentResults.GetReactionReportPath(resultDirectory);
        }
    }
}
