/*
 * Main window for choosing a geodatabase workspace and running a project update in the background
 * with visible progress. The ProjectDatabaseUpdator is the data context, and the browse button
 * sets its WorkspacePath. The update button resets the progress bar and starts the nested worker.
 * The worker runs the update on its own STA thread inside a BackgroundWorker, and percentages flow
 * back to the bar. The grid stays disabled until the run completes, and the result is then shown
 * as an info box or a results dialog.
 */
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using FOG.Common;
using FOG.Common.ArcGisSystem.Dialogs;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Gui;
using ProjectUpdater.Properties;
using Application = System.Windows.Application;

namespace ProjectUpdater
{
    /// <summary>
    /// Interaction logic for ProjectUpdaterForm.xaml
    /// </summary>
    public partial class MainDialog
    {
        private readonly ProjectDatabaseUpdator m_databaseUpdator = new ProjectDatabaseUpdator();

        public MainDialog()
        {
            // Set before InitializeComponent so that localized resources the XAML loads use this
            // culture.
            Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
            InitializeComponent();

            // XAML bindings, including the workspace path and the current updater, resolve against
            // this object.
            DataContext = m_databaseUpdator;
        }

        private void btnOpenGdb_Click(object sender, RoutedEventArgs e)
        {
            var openWorkspaceDialog = new OpenWorkspaceDialog();
            if (openWorkspaceDialog.OpenWorkspace(Properties.Resources.OPEN_GDB_WORKSPACE_DIALOG_PROMPT, 0))
            {
                // Applied only when the dialog is confirmed; a null workspace clears the path to
                // an empty string.
                m_databaseUpdator.WorkspacePath = openWorkspaceDialog.Workspace != null
                                                ? openWorkspaceDialog.Workspace.PathName
                                                : string.Empty;
            }
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // A range of 0 to 100 matches BackgroundWorker's ProgressPercentage values, and
            // resetting to 0 clears the previous run.
            mainProgressBar.Minimum = 0;
            mainProgressBar.Value = 0;
            mainProgressBar.Maximum = 100;
            ExecuteViaWorker();
        }

        private void ExecuteViaWorker()
        {
            // Each click builds a fresh worker, so event handlers do not pile up across runs.
            var worker = new DatabaseUpdateBackgroundWorker { Parent = this };
            worker.ExecuteViaWorker(m_databaseUpdator);
        }

        private void SetWaitingForResults(bool wait)
        {
            // Disabling the whole grid blocks every control, including Update, so a second run
            // cannot start while one is active.
            mainGrid.IsEnabled = !wait;
        }

        private void ReportResults(ProjectDatabaseUpdator databaseUpdater)
        {
            var eventLog = databaseUpdater.Log;
            // An empty log means a plain info message and no results dialog.
            if (databaseUpdater.Log.EntriesCount == 0)
            {
                ((App) Application.Current).ShowInfoMessage(Properties.Resources.PROJECT_IS_UPDATED_WITHOUT_MESSAGES);
                return;
            }
            // Otherwise the log is parsed into a report, which an owned, modal results dialog
            // shows.
            var logParser = new EventLogParser();
            logParser.ParseLog(eventLog);
            var resultsDialog = new ResultsDialog
                                    {
                                        Owner = this,
                                        LogReport = logParser.Report
                                    };
            resultsDialog.ShowDialog();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private class DatabaseUpdateBackgroundWorker
        {
            public MainDialog Parent { get; set; }
            public ProgressBar MainProgressBar { get { return Parent.mainProgressBar; } }

            public void ExecuteViaWorker(ProjectDatabaseUpdator databaseUpdator)
            {
                m_worker.WorkerReportsProgress = true;
                m_worker.WorkerSupportsCancellation = false;
                // Gives the updater a progress bar tied to this worker; the ProgressChanged
                // handler below copies each percentage to the UI bar.
                databaseUpdator.ProgressBar = new BackgroundWorkerProgressBar() { Worker = m_worker };
                m_worker.DoWork
                    += (workSender, workArgs) => {
                        // BackgroundWorker runs on an MTA thread-pool thread, while ArcObjects COM
                        // objects must be used from STA threads. The update therefore runs on a
                        // dedicated STA thread.
                        var thread = new Thread(() =>
                        {
                            var domain = (ProjectDatabaseUpdator)workArgs.Argument;
                            domain.Update(domain.CurrentUpdator);
                            // Join makes DoWork wait for the thread, so Result is set before
                            // RunWorkerCompleted is raised.
                            workArgs.Result = domain;
                        });
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();
                        thread.Join();
                    };
                // Because RunWorkerAsync is called from the UI thread, this handler and
                // ProgressChanged run on the UI thread and may touch controls.
                m_worker.RunWorkerCompleted += OnUpdateWorkCompleted;
                m_worker.ProgressChanged
                        += (workSender, workArgs) => MainProgressBar.Value = workArgs.ProgressPercentage;
                // The UI is disabled before the work starts and re-enabled in
                // OnUpdateWorkCompleted.
                Parent.SetWaitingForResults(true);
                m_worker.RunWorkerAsync(databaseUpdator);
            }

            private void OnUpdateWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                // Re-enables the UI first, so the dialog is usable once the results window closes.
                Parent.SetWaitingForResults(false);
                var updater = (ProjectDatabaseUpdator)e.Result;
                Parent.ReportResults(updater);
            }

            private readonly BackgroundWorker m_worker = new BackgroundWorker();
        }
    }
}
