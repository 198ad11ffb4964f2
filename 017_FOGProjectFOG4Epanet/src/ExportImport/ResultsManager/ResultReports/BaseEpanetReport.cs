/*
 * Shared behavior for the EPANET text reports. Execute finds the current simulation results and
 * the result output directory, asks the subclass for the report file path, and opens that file in
 * Notepad through the project's EpanetResultReportsManager. The project's simulation and result
 * manager must be the EPANET types, because the casts fail otherwise.
 */
using System.IO;
using FOG.Interfaces;
using FOG.Project.Results;

namespace FOG.Project.FOG4Epanet.ExportImport.ResultsManager.ResultReports
{
    internal abstract class BaseEpanetReport : FOGBaseResultReport
    {
        #region Fields

        private ICalveNia m_project;

        #endregion

        #region Constructors

        protected BaseEpanetReport(ICalveNia project)
        {
            m_project = project;
        }

        #endregion

        #region Overrides of FOGBaseResultReport

        public override void Execute()
        {
            var projectResultManager = (EpanetResultManager)m_project.Structure.Simulation.ResultManager;
            var resultReportsManager =
                (EpanetResultReportsManager)projectResultManager.ResultReportsManager;

            var epanetSimulation = (EpanetSimulation)m_project.Structure.Simulation;
            var currentResults = epanetSimulation.Results;
            // With no current results there is no report, so the method returns without a message.
            if (currentResults == null)
                return;

            var resultDirectory = projectResultManager.GetCurrentResultOutputDirectoryPath();
            var reportFilePath = GetReportFilePath(currentResults, resultDirectory);

            // A missing or empty path also ends the call without any message to the user.
            if (string.IsNullOrEmpty(reportFilePath) || !File.Exists(reportFilePath))
                return;

            resultReportsManager.ShowReportFileInNotepad(reportFilePath);
        }

        #endregion

        protected abstract string GetReportFilePath(EpanetSimulationResults currentResults,
                                                    string resultDirectory);
    }
}
