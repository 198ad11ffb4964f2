/*
 * Asks the user to confirm an update of a project, then backs up the project folder, runs the
 * updater made by the repository's configuration manager on the project database, and shows the
 * updater's log in a modal dialog. ProjectRepository and Context must be set before
 * UpdateProjectWithBackup is called. The steps run in a fixed order: confirm, back up, update,
 * report. Each step fills state that later steps read: BackupFilePath comes from the backup, and
 * Log comes from the updater. Critical log entries become an exception only after the report
 * dialog has closed.
 */
using global::FOG.Common;
using global::FOG.Common.Properties;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.ProjectManagement.Update.Abstract;
using FOG.Project.ProjectManagement.Update.Backup;
using FOG.Project.ProjectManagement.Update.Gui;
using ESRI.ArcGIS.Geodatabase;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace FOG.Project.ProjectManagement.Update
{
  internal class CalveNiaUpdaterWorkflow
  {
    /// <summary>
    /// Must be set before UpdateProjectWithBackup. Its configuration manager supplies both the
    /// backup filter and the updater.
    /// </summary>
    public CalveNiaRepository ProjectRepository { get; set; }

    public ApplicationContext Context { get; set; }

    /// <summary>
    /// Holds the updater's log, assigned at the end of DoUpdate. ShowReport and the check for
    /// critical entries read it afterwards.
    /// </summary>
    public IEventLog Log { get; private set; }

    /// <summary>
    /// Null until a backup has finished; then it holds the path the backup strategy reports.
    /// </summary>
    public string BackupFilePath { get; private set; }

    public void UpdateProjectWithBackup(ICalveNia project)
    {
      if (project == null) {
        throw new ArgumentNullException("project");
      }
      // Validate runs before the question dialog, so a missing setup fails before the user is
      // asked anything.
      Validate();

      // Any answer other than Yes returns at once, with no backup and no update.
      if (Context.ShowMessage(
        string.Format(Resources.PROJECT_REQUIRES_UPDATE_TEMPLATE, project.Metadata.ModelName),
        Resources.QUESTION_CAPTION,
        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question
        ) != System.Windows.Forms.DialogResult.Yes
        ) {
        return;
      }

      TryUpdateProjectWithBackup(project);

      // This check runs after ShowReport inside TryUpdateProjectWithBackup, so the user sees the
      // report before the exception is thrown.
      if (Log.Any(e => e.Type == EventType.Critical)) {
        throw new CalveNiaUpdateCriticalException();
      }
    }

    private void Validate()
    {
      if (ProjectRepository == null) {
        throw new InvalidOperationException("ProjectRepository is not specified");
      }
      if (Context == null) {
        throw new InvalidOperationException("Context is not specified");
      }
    }

    private void TryUpdateProjectWithBackup(ICalveNia project)
    {
      string projectPath = project.ProjectPath;

      // The status bar progress is disposed once both steps end. An exception from either step
      // skips the report.
      using (var progressBar = new ArcMapStatusBarProgressBar(Context.Application.StatusBar)) {
        // The sharing is prepared with the arguments 1 and 3. The first share coverer created
        // serves the backup and the second serves the update.
        progressBar.PrepareWeightedTaskSharing(1, 3);

        using (var backupProgress = progressBar.CreateShareCoverer()) {
          // The backup runs first, so a failure here throws before the project database is
          // touched.
          DoBackup(projectPath, backupProgress);
        }

        using (var updateProgress = progressBar.CreateShareCoverer()) {
          DoUpdate(project, updateProgress);
        }
      }

      ShowReport();
    }

    /// <summary>
    /// The report of the update's log. Its dialog stands apart, so the backup and the update run
    /// even where the dialog cannot be loaded.
    /// </summary>
    private void ShowReport()
    {
      var logParser = new EventLogParser();
      logParser.ParseLog(Log);

      var formMessage = new ResultsDialog
      {
        LogReport = logParser.Report
      };
      // The application's main window handle becomes the owner of the WPF dialog, which keeps the
      // modal dialog tied to that window.
      new System.Windows.Interop.WindowInteropHelper(formMessage).Owner = this.Context.ApplicationWnd.Handle;
         
     formMessage.ShowDialog(); 
    }

    private void DoBackup(string projectPath, IFogProgressBar progressBar)
    {
      // Uses the same filter that CreateUndoTask gives the undo task.
      var strategy = new FogInternalProjectBackupStrategy
      {
        BackupFilesFilter = CreateBackupFilesFilter()
      };

      strategy.Backup(projectPath, progressBar);

      BackupFilePath = strategy.BackupFilePath;
    }

    private void DoUpdate(ICalveNia project, IFogProgressBar progressBar)
    {
      // Throws if the database path is empty or missing. A null workspace is also rejected on the
      // next line.
      IWorkspace updateProjectWorkspace = OpenWorkspaceFromProjectDatabase(project);
      if (updateProjectWorkspace == null) {
        throw new Exception("Failed to access project workspace");
      }

      try {
        string updateProjectPath = updateProjectWorkspace.PathName;
        // The updater writes into the database directory, so that directory and its subdirectories
        // are made writable first.
        FileSystemContext.Default.MakeDirectoryWritableWithSubdirectories(updateProjectPath);

        var configurationManager = ProjectRepository.ConfigurationManager;
        if (configurationManager == null) {
          throw new Exception("Failed to access configuration manager via project repository");
        }
        if (configurationManager.Extension == null) {
          throw new Exception("Failed to access extension via configuration manager");
        }

        // The configuration manager must also implement ICalveNiaUpdaterFactory, or this cast
        // throws InvalidCastException.
        var updator = ((ICalveNiaUpdaterFactory) configurationManager).CreateUpdater(project, Context);
        updator.ProgressBar = progressBar;
        updator.WorkspaceName = new CalveNiaWorkspaceName
                                  {
                                    ProjectType = project.ProjectType,
                                    Workspace = updateProjectWorkspace
                                  };

        // The log is cleared so that it holds only the entries of this run.
        if (updator.Log != null) {
          updator.Log.Clear();
        }

        updator.Perform();

        // This line is reached only when Perform returns. If Perform throws, Log keeps its earlier
        // value and the finally block still releases the workspace.
        Log = updator.Log;
      }

      finally {
        // The workspace COM object is released whether the update succeeds or fails.
        CommonUtils.ReleaseComObject(updateProjectWorkspace);
      }
    }

    private IWorkspace OpenWorkspaceFromProjectDatabase(ICalveNia project)
    {
      var projectDatabasePath = CalveNiaFileStructureHelper.GetModelDatabasePath(project);

      if (string.IsNullOrEmpty(projectDatabasePath) || !FileSystemContext.Default.DirectoryExists(projectDatabasePath)) {
        throw new Exception("Workspace path is not specified or invalid");
      }

      return GdbUtils.OpenWorkspaceFromFile(projectDatabasePath, WorkspaceType.Project
        );
    }

    /// <summary>
    /// Builds an undo task that restores the project from the given backup path, using the same
    /// file filter as the backup.
    /// </summary>
    public FogUndoUpdateTask CreateUndoTask(ICalveNia project, string backupProjectPath)
    {
      return new FogUndoUpdateTask
      {
        ProjectPath = project.ProjectPath,
        BackupProjectPath = backupProjectPath,
        BackupFilesFilter = CreateBackupFilesFilter()
      };
    }

    /// <summary>
    /// Needs ProjectRepository set, with a configuration manager and an extension. The repository
    /// layout is built from the extension's application description.
    /// </summary>
    private CalveNiaFileFilter CreateBackupFilesFilter()
    {
      var configurationManager = ProjectRepository.ConfigurationManager;
      return new BackupProjectFilesFilter()
        {
          RepositoryLayout = new FogRepositoryDescription(
          configurationManager.Extension.ApplicationDescription
         )
        };
    }
  }
}
