/*
 * Drives a result-manager dialog by wiring the import, delete and clear buttons and the
 * result-name grid to a project's result manager, and keeping them in step with editing sessions.
 * The caller sets the control properties, then calls Initialize with the project, then Load to
 * fill the grid and listen for result-name changes. Dispose unhooks the handlers. The import and
 * delete buttons go to an edit-mode mediator. Clear is enabled when the grid has rows and the
 * workspace is being edited. Toggling a row's current flag changes the manager's current result
 * under a re-entry guard. Other row edits are saved, and loaded results are refreshed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.GUI;
using FOG.Project.Objects.Row;

namespace FOG.Project.Results
{
    public abstract class FogResultManagerDialogLogics<T> : IDisposable where T : IFogResultName
    {
        public Button ImportButton { get; set; }
        public Button DeleteButton { get; set; }
        public Button ClearButton { get; set; }
        public CheckBox SetImportedResultCurrentCheckBox { get; set; }
        public DataGridView ResultNamesGrid { get; set; }
        
        /// <summary>
        /// Owner window for the message boxes and the file dialog.
        /// </summary>
        private Control m_parent;
        private ICalveNia m_project;
        /// <summary>
        /// Receives the import and delete buttons and the editor events, and sets their enabled
        /// state.
        /// </summary>
        protected EditModeOnlyControlsMediator m_editOnlyControlsMediator;
        protected FogResultNamesGridStrategy<T> m_resultNamesGrid;
        protected IFogResultManager m_resultManager;
        private ApplicationContext m_appContext;
        /// <summary>
        /// True while the manager's current result is being assigned. Row-change notifications
        /// raised during that assignment then neither start a second change nor save.
        /// </summary>
        private bool m_isCurrentStatusUpdating;

        protected FogResultManagerDialogLogics(Control parent)
        {
            m_parent = parent;
        }

        /// <summary>
        /// With disposing false, no handlers are removed and only references are dropped.
        /// Dispose(true) suppresses this finalizer.
        /// </summary>
        ~FogResultManagerDialogLogics()
        {
            Dispose(false);
        }
        
        /// <summary>
        /// Order matters: the mediator built in the project-independent step is used by
        /// InitializeProjectDependencies. ImportButton, ClearButton and ResultNamesGrid must
        /// already be set.
        /// </summary>
        public void Initialize(ICalveNia project)
        {
            InitializeProjectIndependentLogics();
            InitializeProjectDependencies(project);
        }

        private void InitializeProjectIndependentLogics()
        {
            InitializeEditOnlyControls();
            InitializeResultNameGrid();
            InitalizeButtonEvents();
        }

        /// <summary>
        /// DeleteButton is optional here, while ImportButton is added unconditionally.
        /// </summary>
        protected virtual void InitializeEditOnlyControls()
        {
            m_editOnlyControlsMediator = new EditModeOnlyControlsMediator();
            m_editOnlyControlsMediator.AddButton(ImportButton);
            if (DeleteButton != null)
            {
                m_editOnlyControlsMediator.AddButton(DeleteButton);
            }
        }

        private void InitializeResultNameGrid()
        {
            // Subscribed directly on the grid, so check-box edits commit even before the strategy
            // is set up.
            ResultNamesGrid.CurrentCellDirtyStateChanged += ResultNamesGrid_CurrentCellDirtyStateChanged;

            m_resultNamesGrid = new FogResultNamesGridStrategy<T> { DataGrid = ResultNamesGrid };
            // Subclasses bind their columns before the strategy initializes the grid.
            BindResultNameGridColumns();
            m_resultNamesGrid.Initialize();
        }

        protected virtual void BindResultNameGridColumns()
        {
            // Optional
        }

        /// <summary>
        /// ClearButton and ImportButton must be non-null. DeleteButton may be absent.
        /// </summary>
        protected virtual void InitalizeButtonEvents()
        {
            ClearButton.Click += OnClearButtonClick;
            if (DeleteButton != null)
            {
                DeleteButton.Click += OnDeleteButtonClick;
            }
            ImportButton.Click += OnImportButtonClick;
        }

        private void OnClearButtonClick(object sender, EventArgs e)
        {
            using (new WaitCursorHelper().Start())
            {
                // The manager can be null when the project has none, and then Clear does nothing.
                if (m_resultManager == null)
                {
                    return;
                }

                m_resultManager.Clear();
            }
        }

        private void OnDeleteButtonClick(object sender, EventArgs e)
        {
            // With no selected rows, the user gets a message. Otherwise each selected item is
            // deleted one by one under a single wait cursor.
            if (ResultNamesGrid.Rows.GetRowCount(DataGridViewElementStates.Selected) > 0)
            {
                using (new WaitCursorHelper().Start())
                {
                    foreach (T item in m_resultNamesGrid.SelectedItems)
                    { 
                        m_resultManager.Delete(item);
                    }
                }
            }
            else
            {
                CommonUtils.ShowInfoMessage(m_parent, Resources.ROW_MUST_BE_SELECTED_FOR_OPERATION);
            }
        }

        private void OnImportButtonClick(object sender, EventArgs e)
        {
            if (m_resultManager == null)
            {
                return;
            }

            try
            {
                // The primary extension and every alternative share one filter label.
                string filePath = OpenFile(m_resultManager.ResultFileExtension, m_resultManager.AlternativeResultFileExtensions, 
                    Resources.RESULT_FILES_FILTER_NAME);

                // OpenFile returns null on cancel, and File.Exists(null) is false, so a cancelled
                // dialog ends the import here.
                if (!File.Exists(filePath))
                {
                    return;
                }

                IResultsImportOperationSummary result;
                bool isImportResultsCurrentlyIfSelected;

                using (new WaitCursorHelper().Start())
                {
                    // The checkbox is optional. Without it, imported results are not loaded
                    // immediately.
                    isImportResultsCurrentlyIfSelected = SetImportedResultCurrentCheckBox != null && SetImportedResultCurrentCheckBox.Checked;
                    result = m_resultManager.ImportResult(filePath, new ResultImportOptions { LoadResultsImmediately = isImportResultsCurrentlyIfSelected });
                }

                // A message appears only when one is required and the summary reports success
                // (info box) or failure (error box).
                if (!result.IsNoMessageRequired)
                {
                    if (result.IsSuccessful)
                    {
                        CommonUtils.ShowInfoMessage(m_parent, result.MessageToPublish);
                    }
                    else if (result.IsFailure)
                    {
                        CommonUtils.ShowErrorMessage(m_parent, result.MessageToPublish);
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception, including one from the file dialog, is shown with the full
                // exception text under the generic message.
                CommonUtils.ShowErrorMessage(m_parent, Resources.IMPORT_IS_NOT_COMPLETED + Environment.NewLine + ex);
            }
        }

        private string OpenFile(string fileExtension, string[] alternatives, string fileExtensionName)
        {
            string filePath = null;
            using (var dialog = new OpenFileDialog())
            {
                dialog.CheckFileExists = true;
                // DefaultExt takes the extension without its dot, e.g. ".xyz" becomes "xyz".
                if (fileExtension.StartsWith("."))
                {
                    dialog.DefaultExt = fileExtension.Substring(1);
                }
                else
                {
                    dialog.DefaultExt = fileExtension;
                }
                dialog.DereferenceLinks = true;
                string filters;
                // A named filter needs both a label and an extension. Otherwise the dialog offers
                // all files.
                if (!string.IsNullOrEmpty(fileExtensionName) && !string.IsNullOrEmpty(fileExtension))
                {
                    var filter = new FileDialogFilterManager();
                    filter.AddFilter(fileExtensionName, fileExtension);

                    if (alternatives != null && alternatives.Length > 0)
                    {
                        foreach (string alt in alternatives)
                        {
                            filter.AddFilter(fileExtensionName, alt);
                        }
                    }
                    
                    filters = filter.MakeFilters();
                }
                else
                {
                    filters = FileDialogFilterManager.AllFilesFilter;
                }
                dialog.Filter = filters;
                dialog.Multiselect = false;
                dialog.ValidateNames = true;
                dialog.ShowHelp = false;
                string results = m_project.Metadata.ComputationPath;
                // The dialog starts in the project's computation folder when it exists, otherwise
                // in the user's Documents folder.
                dialog.InitialDirectory = Directory.Exists(results) ? results : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // On cancel, the method returns the still-null path.
                if (dialog.ShowDialog(m_parent) != DialogResult.OK)
                {
                    return filePath;
                }
                filePath = dialog.FileName;
            }
            return filePath;
        }
        
        private void InitializeProjectDependencies(ICalveNia project)
        {
            m_project = project;
            m_appContext = new ApplicationContext(project.Structure.Application);
            // When the manager is null, the checkbox and the change subscription are left alone,
            // and Load does nothing.
            m_resultManager = m_project.Structure.Simulation.ResultManager;
            if (m_resultManager != null)
            {
                if (m_resultManager.IsImportedResultCurrentByDefault && SetImportedResultCurrentCheckBox != null)
                {
                    // This is reached only when the default is true. Checked becomes true and
                    // Enabled becomes !true, i.e. false, so the user cannot untick it. When the
                    // default is false, the checkbox keeps its designer state.
                    SetImportedResultCurrentCheckBox.Enabled = !(SetImportedResultCurrentCheckBox.Checked = m_resultManager.IsImportedResultCurrentByDefault);
                }

                m_resultManager.CurrentResultManagerObjectChanged += CurrentResultManagerObjectChanged;
            }

            IFogEditorEvents editorEvents = project.Structure.Extension.Editor.EditorEvents;
            // A failure to subscribe is swallowed, so the dialog still works without reacting to
            // edit sessions.
            try
            {
                editorEvents.OnStopEditing += OnStopEditing;
                editorEvents.OnStartEditing += OnStartEditing;
            }
            catch (Exception)
            {
            }

            m_editOnlyControlsMediator.Initialize(editorEvents);
            // The initial enabled state mirrors whether the workspace is already being edited when
            // the dialog opens.
            m_editOnlyControlsMediator.SetEnabledState(m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace));
        }

        private void CurrentResultManagerObjectChanged(object sender, EventArgs e)
        {
            OnResultNameChanged();
        }

        protected virtual void OnResultNameChanged()
        {
            UpdateResultNamesGrid();
        }

        /// <summary>
        /// Clear is disabled when editing stops. If the edits are discarded, the manager restores
        /// the last current result and the grid is refreshed to show it.
        /// </summary>
        private void OnStopEditing(bool save)
        {
            if (m_resultManager == null)
            {
                return;
            }

            UpdateClearButtonEnabledStatusByEditingState(false);
            
            if (save)
            {
                return;
            }
            
            m_resultManager.RestoreLastCurrentResult();
            UpdateResultNamesGrid();
        }

        private void OnStartEditing()
        {
            if (m_resultManager == null)
            {
                return;
            }

            UpdateClearButtonEnabledStatusByEditingState(true);
        }
        
        /// <summary>
        /// Check-box edits are committed at once, so the current flag changes on click rather than
        /// when the cell loses focus.
        /// </summary>
        private void ResultNamesGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var dataGrid = (DataGridView)sender;
            var checkBoxCell = dataGrid.CurrentCell as DataGridViewCheckBoxCell;
            if (checkBoxCell != null)
            {
                dataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit); 
            }
        }

        private void UpdateResultNamesGrid()
        {
            // The manager must implement IFogResultManager<T> for this dialog's T, or the cast
            // throws.
            m_resultNamesGrid.ResultNamesDataset = ((IFogResultManager<T>)m_resultManager).ResultNamesDataset;
            m_resultNamesGrid.UpdateValues();
            UpdateClearButtonEnabledStatus();
        }

        private void UpdateClearButtonEnabledStatusByEditingState(bool isEditing)
        {
            // For example, 3 rows with isEditing false disables Clear, and 0 rows disables it
            // whatever the edit state.
            ClearButton.Enabled = (ResultNamesGrid.Rows.Count > 0) && isEditing;
        }

        private void UpdateClearButtonEnabledStatus()
        {
            // Same rule as above, but the edit state is read from the workspace instead of being
            // passed in.
            ClearButton.Enabled = (ResultNamesGrid.Rows.Count > 0) 
                && m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace);
        }

        /// <summary>
        /// Must follow Initialize, which sets the manager. The grid is filled before the
        /// name-change subscription starts.
        /// </summary>
        public void Load()
        {
            if (m_resultManager == null)
            {
                return;
            }

            UpdateResultNamesGrid();
            ((IFogResultManager<T>)m_resultManager).ResultNames.ResultNameChanged += OnResultNameValueChanged;
        }

        private void OnResultNameValueChanged(object sender, EventArgs e)
        {
            if (m_resultManager == null)
            {
                return;
            }

            // The item's IsCurrent flag is compared with whether it is the manager's current
            // object.
            var eventArgs = (RowProviderItemChangedEventArgs<T>)e;
            var resultName = (IFogResultName)eventArgs.Item;
            // A row newly marked current becomes the current result. The current row unmarked
            // clears the current result to null. Any other change, such as a renamed result, is
            // just saved.
            if (!ReferenceEquals(resultName, m_resultManager.Current) && resultName.IsCurrent)
            {
                UpdateCurrentItem(resultName);
            }
            else if (ReferenceEquals(resultName, m_resultManager.Current) && !resultName.IsCurrent)
            {
                UpdateCurrentItem(null);
            }
            else
            {
                SaveSinglePropertyChange();
            }
        }

        private void UpdateCurrentItem(IFogResultName newCurrentItem)
        {
            // Returns early if an assignment is already in progress, so a nested change is
            // dropped.
            if (m_isCurrentStatusUpdating)
            {
                return;
            }

            m_isCurrentStatusUpdating = true;

            try
            {
                using (new WaitCursorHelper().Start())
                {
                    m_resultManager.Current = newCurrentItem;
                }
            }
            finally
            {
                // Reset in finally, so an exception from the setter does not leave later changes
                // blocked.
                m_isCurrentStatusUpdating = false;
            }
        }

        private void SaveSinglePropertyChange()
        {
            // Skipped during a current-result assignment. Otherwise the names are saved and the
            // loaded results updated.
            if (m_isCurrentStatusUpdating)
            {
                return;
            }

            ((IFogResultManager<T>)m_resultManager).ResultNames.Save();
            ((IFogResultManager<T>)m_resultManager).UpdateLoadedResults();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// With disposing true, the handlers this class subscribed are removed and the mediator is
        /// disposed. Both paths then drop references.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cleansing managed resources.
                if (ResultNamesGrid != null)
                {
                    ResultNamesGrid.CurrentCellDirtyStateChanged -= ResultNamesGrid_CurrentCellDirtyStateChanged;
                }
                if (ClearButton != null)
                {
                    ClearButton.Click -= OnClearButtonClick;
                }
                if (DeleteButton != null)
                {
                    DeleteButton.Click -= OnDeleteButtonClick;
                }
                if (ImportButton != null)
                {
                    ImportButton.Click -= OnImportButtonClick;
                }

                // This unhooks the manager's current-object event, which
                // InitializeProjectDependencies subscribed.
                if (m_resultManager != null)
                {
                    m_resultManager.CurrentResultManagerObjectChanged -= CurrentResultManagerObjectChanged;
                }

                if (m_project != null)
                {
                    m_project.Structure.Extension.Editor.EditorEvents.OnStopEditing -= OnStopEditing;
                    m_project.Structure.Extension.Editor.EditorEvents.OnStartEditing -= OnStartEditing;
                }

                if (m_resultManager != null)
                {
                    ((IFogResultManager<T>)m_resultManager).ResultNames.ResultNameChanged -= OnResultNameValueChanged;
                }
                if (m_editOnlyControlsMediator != null)
                {
                    m_editOnlyControlsMediator.Dispose();
                }

                GC.SuppressFinalize(this);
            }

            // Clearing these leaves the instance unusable for further calls. m_appContext is not
            // cleared.
            ResultNamesGrid = null;
            ImportButton = null;
            ClearButton = null;
            DeleteButton = null;
            m_project = null;
            m_editOnlyControlsMediator = null;
            m_resultManager = null;
            m_parent = null;
        }
    }
}
