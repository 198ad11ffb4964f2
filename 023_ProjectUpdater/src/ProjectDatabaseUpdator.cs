/*
 * Gathers the available project updaters, selects one, and runs it against a workspace after
 * taking a backup. The constructor collects the updaters and makes the first one current.
 * WorkspacePath and CurrentUpdator raise change events when set. Update makes the workspace folder
 * tree writable and splits ProgressBar into weighted shares. It backs up the workspace, opens it
 * as a personal geodatabase, and hands that workspace and a progress share to the given updater,
 * then runs it. Update reads WorkspacePath and ProgressBar, so both must be set before calling it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using FOG;
using FOG.Common;
using FOG.Project.ProjectManagement;
using FOG.Interfaces;
using FOG.Common.Utilities;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Backup;
using FOG.Common.ProgressBars;

using Path = System.IO.Path;

namespace ProjectUpdater
{
    public class ProjectDatabaseUpdator : INotifyPropertyChanged, INotifyPropertyChanging
    {
        private String m_workspacePath;

        private IFogExternalProjectUpdator m_currentUpdator;

        public ProjectDatabaseUpdator()
        {
            Updaters.ProjectUpdaterCollector dataSourceCollector = new Updaters.ProjectUpdaterCollector();
            dataSourceCollector.CollectAvailableProjectFactories();
            Updators = dataSourceCollector.ToCollection();

            // FirstOrDefault leaves CurrentUpdator null when no updaters were collected; assigning
            // through the property raises the change events.
            CurrentUpdator = Updators.FirstOrDefault();
        }

        public String WorkspacePath
        {
            get
            {
                return m_workspacePath;
            }
            set
            {
                // Routing through SetPropertyValue raises PropertyChanging before the field
                // changes and PropertyChanged after it.
                this.SetPropertyValue(() => WorkspacePath, value, newValue => m_workspacePath = newValue);
            }
        }
 
        public ObservableCollection<IFogExternalProjectUpdator> Updators { get; set; }
        public IFogExternalProjectUpdator CurrentUpdator
        {
            get
            {
                return m_currentUpdator;
            }
            set
            {
                this.SetPropertyValue(() => CurrentUpdator, value, newValue => m_currentUpdator = newValue);
            }
        }

        public IFogProgressBar ProgressBar { get; set; }

        /// <summary>
        /// Null until Update runs; afterwards it holds either the updater's log or a log carrying
        /// the caught error.
        /// </summary>
        public IEventLog Log { get; private set; }

        public void Update(IFogExternalProjectUpdator currentUpdater)
        {
            try
            {
                FileSystemContext.Default.MakeDirectoryWritableWithSubdirectories(WorkspacePath);

                // Weights 1 and 3 give the first share created (the backup) a quarter of the bar
                // and the second (the update) three quarters.
                ProgressBar.PrepareWeightedTaskSharing(new System.Int32[] { 1, 3 });

                using (IFogProgressBar backup = ProgressBar.CreateShareCoverer())
                {
                    // The backup finishes before the workspace is opened, so a failed backup skips
                    // the update and is only logged.
                    DoBackup(backup);
                }

                IWorkspace workspace = FOG.Common.GdbUtils.OpenWorkspaceFromFile(WorkspacePath, FOG.Common.WorkspaceType.Personal);
                using (IFogProgressBar update = ProgressBar.CreateShareCoverer())
                {
                    currentUpdater.ProgressBar = update;
                    currentUpdater.WorkspaceName = new CalveNiaWorkspaceName()
                    {
                        Workspace = workspace,
                        ProjectType = currentUpdater.ProjectType
                    };

                    // Clearing here leaves only this run's entries; Log takes the updater's log
                    // only after Perform returns without throwing.
                    if (currentUpdater.Log != null)
                    {
                        currentUpdater.Log.Clear();
                    }

                    currentUpdater.Perform();
                    Log = currentUpdater.Log;
                }
            }
            catch (Exception ex)
            {
                // A Log kept from an earlier successful run receives the error too, added after
                // its existing entries.
                if (Log == null)
                {
                    Log = new SimpleEventLog();
                }
                Log.AddEntry(
                        Properties.Resources.UNKNOW_TASK,
                        ex.ToString(), EventType.Error);
            }
        }

        private void DoBackup(IFogProgressBar progressBar)
        {
            String workspaceFolder = Path.GetDirectoryName(WorkspacePath);
            // A path without a parent folder stops the backup here, and Update's catch logs the
            // exception.
            if (String.IsNullOrEmpty(workspaceFolder))
            {
                throw new Exception("Can't get parent directory of workspace");
            }

            FogExternalProjectBackupStrategy factory = new FogExternalProjectBackupStrategy()
                {
                    BackupFilesFilter = new BackupProjectFilesFilter()
                    {
                        RepositoryLayout = new FogInvariantRepositoryDescription()
                    }
                };
            factory.Backup(WorkspacePath, progressBar);

        }
        #region INotifyPropertyChanged members

        /// <summary>
        /// Event raised when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Event raised when a property is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Sets a property through the setter, raising PropertyChanging before and PropertyChanged after a change.
        /// </summary>
        private void SetPropertyValue<T>(Expression<Func<T>> oldValueExpression, T newValue, Action<T> setter)
        {
            // Passes both events to the extension so one call covers the before and after
            // notifications.
            PropertyChanged.SetPropertyValue(PropertyChanging, newValue, oldValueExpression, setter);
        }

        #endregion // #region INotifyPropertyChanged members
    }
}
