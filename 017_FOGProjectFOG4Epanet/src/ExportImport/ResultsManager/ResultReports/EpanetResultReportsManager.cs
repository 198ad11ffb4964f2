/*
 * Holds the three EPANET reports, lets the user pick among them in ViewReportDialog, and opens
 * report files in Notepad. The order in which the constructor adds the reports fixes which dialog
 * checkbox shows each one.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Results;

namespace FOG.Project.FOG4Epanet.ExportImport.ResultsManager.ResultReports
{
    internal class EpanetResultReportsManager : FOGBaseResultReportsManager
    {
        #region Fields

        private const string NOTEPAD_PROCESS_NAME = "notepad.exe";
        private ApplicationContext m_context;

        #endregion

        #region Constructors

        public EpanetResultReportsManager(ICalveNia project)
        {
            m_context = new ApplicationContext(project.Structure.Application);
            // Status, energy and reaction fill checkboxes one to three, in that order.
            m_reports.Add(new StatusReport(project));
            m_reports.Add(new EnergyReport(project));
            m_reports.Add(new ReactionReport(project));
        }

        #endregion

        #region Public members

        public void ShowReportFileInNotepad(string reportFilePath)
        {
            if (!File.Exists(reportFilePath))
                return;

            var p = new Process();
            p.StartInfo = new ProcessStartInfo(NOTEPAD_PROCESS_NAME, reportFilePath);
            if (p.Start())
            {
                // WaitForInputIdle waits until Notepad's message loop is idle, so MainWindowHandle
                // is valid. If the wait fails, the window is not activated.
                if (!p.WaitForInputIdle())
                    return;

                var mainWindowHandle = p.MainWindowHandle;
                if (mainWindowHandle != System.IntPtr.Zero)
                    CommonUtils.ActivateWindow(mainWindowHandle);
            }
        }

        #endregion

        #region Overrides of FOGBaseResultReportsManager

        public override IList<IFOGResultReport> SelectReportsToMake()
        {
            var selectReportDialog = new ViewReportDialog();
            selectReportDialog.AvailableReports = m_reports;

            if (selectReportDialog.ShowDialog(m_context.ApplicationWnd) !=
                System.Windows.Forms.DialogResult.OK)
                return new List<IFOGResultReport>();
            return selectReportDialog.SelectedReports;
        }

        #endregion
    }
}
