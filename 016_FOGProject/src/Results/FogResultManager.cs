/*
 * Keeps the project's list of imported simulation results and which entry is current, and reacts
 * when that entry changes. Edits to the list (refreshing it, setting Current, clearing it) run
 * inside a workspace editing operation. That operation is stopped on success, and on failure it is
 * aborted and the exception is rethrown. When the list reports a new current entry,
 * OnCurrentObjectChanged either unloads the result layers and tables or has the subclass refresh
 * its values, possibly deleting an entry it judges invalid, and then raises
 * CurrentResultManagerObjectChanged. Step changes from the simulation timer refresh step values
 * and the map before reaching subscribers, and the batch and import flags are state shared with
 * the importing code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Objects;
using FOG.Project.Objects.RowDataset;
using FOG.Project.Results.ResultLayers;

namespace FOG.Project.Results
{
	public abstract class FogResultManager
	{
		#region class BatchProcessingToken

		/// <summary>
		/// Sets the parent's batch flag on construction and clears it on Dispose. A second Dispose
		/// finds the parent reference already null and does nothing.
		/// </summary>
		private class BatchProcessingToken : IDisposable
		{
			#region constructor and disposition

			public BatchProcessingToken(FogResultManager parent)
			{
				m_parent = parent;
				m_parent.IsBatchInProcess = true;
			}

			public void Dispose()
			{
				if (m_parent != null)
					m_parent.IsBatchInProcess = false;
				m_parent = null;
			}

			#endregion

			#region fields

			private FogResultManager m_parent;

			#endregion
		}

		#endregion

		#region class BaseResultsImporter

		/// <summary>
		/// Base importer created by InstantiateResultsImporter. It holds the manager, the project
		/// and its own ApplicationContext, and the private properties below read and write the
		/// manager's import flag, its default-current flag and its current result.
		/// </summary>
		protected class BaseResultsImporter
		{
			private FogResultManager m_resultManager;

			protected ApplicationContext m_appContext;
			protected ICalveNia m_project;

			public BaseResultsImporter(FogResultManager resultManager, ICalveNia project)
			{
				m_resultManager = resultManager;
				m_project = project;
				m_appContext = new ApplicationContext(project.Structure.Application);
			}

			#region members to forward

			private bool ImportInProcess
			{
				get { return m_resultManager.IsImportInProcess; }
				set { m_resultManager.IsImportInProcess = value; }
			}

			private bool MakeAlwaysCurrent
			{
				get { return m_resultManager.IsImportedResultCurrentByDefault; }
				set { m_resultManager.IsImportedResultCurrentByDefault = value; }
			}

			private IFogResultName Current
			{
				get { return m_resultManager.Current; }
				set { m_resultManager.Current = value; }
			}

			#endregion

			/// <summary>
			/// The base version reads no file and returns a newly constructed summary, so any real
			/// import comes from a subclass override.
			/// </summary>
			public virtual ResultsImportOperationSummary ImportResultFromFile(string resultFileName, IFogResultName resultRegistryEntry)
			{
				return new ResultsImportOperationSummary();
			}
		}

		#endregion

		#region constructor

		/// <summary>
		/// SimulationTimer is assigned through its setter, so the timer's step event is wired to
		/// this manager from construction on.
		/// </summary>
		protected FogResultManager(ICalveNia project)
		{
			m_project = project;
			m_appContext = new ApplicationContext(project.Structure.Application);
			SimulationTimer = new FogSimulationTimer();
		}

		#endregion

		#region CurrentResultManagerObjectChanged

		public event EventHandler CurrentResultManagerObjectChanged;

		#endregion

		#region CurrentTimeStepChange event

		public event ChangeCurrentTimeStep CurrentTimeStepChanged;

		#endregion

		#region properties

		public IFOGResultLayerManager ResultLayerManager { get; protected set; }

		public IFOGResultReportsManager ResultReportsManager { get; protected set; }

		public ICalveNia Project
		{
			get { return m_project; }
		}

		public bool IsTesting { get; set; }

		#endregion

		#region creation of ResultsImporter

		protected virtual BaseResultsImporter InstantiateResultsImporter()
		{
			return new BaseResultsImporter(this, m_project);
		}

		#endregion

		#region methods to forward

		/// <summary>
		/// The list refresh is committed as one edit under the update-results label. Any failure
		/// aborts the edit and rethrows the same exception to the caller.
		/// </summary>
		public void UpdateResultsList()
		{
			var oper = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
			try
			{
				oper.StartEditing();
				ResultNames.Update();
				oper.StopEditing(Resources.UPDATE_CURRENT_RESULTS);
			}
			catch (Exception)
			{
				oper.AbortEditing();
				throw;
			}
		}

		/// <summary>
		/// IsTesting stays set after this call, so later current changes skip the invalid-result
		/// check and deletion in LoadNewResults.
		/// </summary>
		public void UpdateResultsListForTest()
		{
			IsTesting = true;
			UpdateResultsList();
		}

		protected void UpdateResultsListWithoutReloading()
		{
			//Not modifying nor activation object
			ResultNames.UpdateNotChangingCurrent();
		}

		/// <summary>
		/// True when any entry carries the current mark, even while Current is null.
		/// ShowManagerDialog uses this combination to decide whether to ask the user.
		/// </summary>
		protected bool IsAnyResultMarkedAsCurrent()
		{
			return ResultManagerObjects.Any(resultName => resultName.IsCurrent);
		}

		protected IFogResultNamesList ResultNames { get; set; }

		/// <summary>
		/// Setting Current is wrapped in its own editing operation, which is aborted and the
		/// exception rethrown if the list rejects the value.
		/// </summary>
		public IFogResultName Current
		{
			get { return ResultNames.Current; }
			set
			{
				var oper = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
				try
				{
					oper.StartEditing();
					ResultNames.Current = value;
					oper.StopEditing(Resources.UPDATE_CURRENT_RESULTS);
				}
				catch (Exception)
				{
					oper.AbortEditing();
					throw;
				}
			}
		}

		/// <summary>
		/// Handler reached from the list's current-changed event. With a null Current the data is
		/// unloaded here, and ApplyCurrentResults then calls UnloadResults, which subclasses may
		/// override to do more. The CurrentResultManagerObjectChanged event is raised only if both
		/// steps succeed. Missing-file errors are shown as warnings, and any other error is shown
		/// with full details instead of propagating.
		/// </summary>
		protected virtual void OnCurrentObjectChanged()
		{
			try
			{
				if (null == Current)
					UnloadResultDataFromProject();
				ApplyCurrentResults();
				if (CurrentResultManagerObjectChanged != null)
					CurrentResultManagerObjectChanged(this, EventArgs.Empty);
			}//due to technology imperfection of LandPage, exceptions about missed files may be sometimes thrown
			catch (FileNotFoundException fnex)
			{
				m_appContext.ShowWarningMessage(fnex.Message);
			}
			catch (Exception ex)
			{
				m_appContext.ShowErrorMessage(ex.ToString());
			}
		}

		/// <summary>
		/// The result group layer is removed before the manhole and pipe result tables are emptied.
		/// </summary>
		protected void UnloadResultDataFromProject()
		{
			ResultLayerManager.RemoveResultGroupLayer();
			ClearSimulationResultTables();
		}

		private void ApplyCurrentResults()
		{
			if (null == Current)
			{
				UnloadResults();
				return;
			}
			LoadNewResults();
		}

		/// <summary>
		/// The order matters. The subclass first syncs its value from the current item and only
		/// then judges validity. An invalid result outside testing is deleted and the list is
		/// re-read without reloading. Table values are updated afterwards in either case.
		/// </summary>
		private void LoadNewResults()
		{
			UpdateCurrentResultValueByCurrentResultItem();
			if (!IsTesting && MustRemoveInvalidResult())
			{
				Delete(Current);
				UpdateResultsListWithoutReloading();
			}
			UpdateTableValues();
		}

		protected virtual void UnloadResults()
		{
			UnloadResultDataFromProject();
		}

		protected void SaveData()
		{
			ResultNames.Save();
		}

		#endregion

		#region BatchProcessing

		/// <summary>
		/// The returned token keeps IsBatchInProcess true until it is disposed. Imports started in
		/// the meantime get MakeCurrent false, whatever their options say.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "By design!")]
		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "By design!")]
		public IDisposable OpenBatchSession()
		{
			return new BatchProcessingToken(this);
		}

		#endregion

		#region low level methods which may be overriden

		public IEnumerable<IFogResultName> ResultManagerObjects
		{
			get { return ResultNames.Items; }
		}

		/// <summary>
		/// True only when the project's computation path names an existing directory.
		/// </summary>
		protected bool IsComputationPathValid
		{
			get { return Directory.Exists(ComputationPath); }
		}

		protected string ComputationPath
		{
			get { return m_project.Metadata.ComputationPath; }
		}

		/// <summary>
		/// Re-reads the list without changing the current entry. Errors are shown to the user and
		/// not thrown.
		/// </summary>
		public virtual void RestoreLastCurrentResult()
		{
			try
			{
				UpdateResultsListWithoutReloading();
			}
			catch (Exception ex)
			{
				m_appContext.ShowErrorMessage(ex.ToString());
			}
		}

		#endregion

		#region abstract methods

		public abstract void UpdateLoadedResults();

		protected abstract void UpdateCurrentResultValueByCurrentResultItem();

		/// <summary>
		/// Checked right after UpdateCurrentResultValueByCurrentResultItem. Returning true makes
		/// LoadNewResults delete the current entry.
		/// </summary>
		protected abstract bool MustRemoveInvalidResult();

		protected abstract void UpdateTableValues();

		protected virtual string ResultManagerFOGTableName
		{
			get { return StructureConstants.ResultManager.ELEMENT_NAME; }
		}

		protected abstract bool IsRepositoryItem(IFogResultName resultName);

		public abstract string ResultRepositoryPath { get; }

		public abstract void Delete(IFogResultName resultName);

		public abstract void Exclude(IFogResultName resultName);

		#endregion

		#region IsImportedResultCurrentByDefault

		public bool IsImportedResultCurrentByDefault { get; protected set; }

		#endregion

		#region import related methods

		/// <summary>
		/// Defaults to the wildcard "*"; subclasses narrow it to their own result format.
		/// </summary>
		public virtual string ResultFileExtension
		{
			get { return "*"; }
		}

		public virtual string[] AlternativeResultFileExtensions
		{
			get { return null; }
		}

		protected bool IsBatchInProcess { get; set; }
		protected bool IsImportInProcess { get; set; }

		protected virtual ResultsImportOperationSummary ImportResultFromFile(IFogExternalResultName externalResultName)
		{
			return new ResultsImportOperationSummary();
		}

		/// <summary>
		/// Returns true at once if the directory exists. Otherwise the user is asked whether to
		/// specify it. Answering No returns the unchanged check, so a missing directory gives
		/// false. Answering Yes opens the project editor, where a validation error becomes a
		/// warning and the path is checked again. Any other error is shown and rethrown.
		/// </summary>
		protected bool ValidateComputationPath()
		{
			if (IsComputationPathValid)
				return true;
			if (DialogResult.Yes != m_appContext.ShowYesNoQuestion(Resources.SPECIFY_COMPUTATION_PATH))
				return IsComputationPathValid;
			try
			{
				m_project.ConfigurationManager.Extension.ProjectRepository.EditProject();
			}
			catch (FogValidationException vex)
			{
				m_appContext.ShowWarningMessage(vex.Message);
			}
			catch (Exception ex)
			{
				m_appContext.ShowErrorMessage(ex.ToString());
				throw;
			}
			return IsComputationPathValid;
		}

		/// <summary>
		/// Matches by case-insensitive prefix, so with repository path C:\Repo a file
		/// C:\Repo\run1.res counts as a repository item. A null or empty repository path means no
		/// file is a repository item.
		/// </summary>
		protected bool IsRepositoryItem(IFogExternalResultName externalResultName)
		{
			if (string.IsNullOrEmpty(ResultRepositoryPath))
				return false;
			return externalResultName.FilePath.StartsWith(ResultRepositoryPath, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Builds the summary for a file that already has an entry: success is reported without a
		/// new entry. The entry is made current only if it is not current already, and that
		/// assignment goes through the editing-wrapped Current setter.
		/// </summary>
		protected ResultsImportOperationSummary AssignExistingResultAsImportOperation(IFogResultName resultName)
		{
			var res = new ResultsImportOperationSummary { ResultName = resultName };
			if (null != Current && Current == resultName)
				res.RegisterSuccessWithoutNewEntry(Resources.RESULT_IS_CURRENT);
			else
			{
				Current = resultName;
				res.RegisterSuccessWithoutNewEntry(Resources.RESULT_EXISTS);
			}
			return res;
		}

		/// <summary>
		/// GUIDs are compared ignoring case. Returns null when no entry matches.
		/// </summary>
		protected virtual IFogResultName FindExistingResult(IFogExternalResultName externalResultName)
		{
			return ResultManagerObjects.FirstOrDefault(resultName => string.Equals(resultName.GUID, externalResultName.GUID, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// File paths are compared ordinally and ignoring case. Returns null when no entry has this
		/// file.
		/// </summary>
		protected IFogResultName FindExistingResultNameByFilePath(string filePath)
		{
			return ResultManagerObjects.FirstOrDefault(resultName => string.Equals(resultName.ResultFile, filePath, StringComparison.OrdinalIgnoreCase));
		}

		#endregion

		#region PipeDirections

		public IFogPipeDirections PipeDirections { get; protected set; }

		#endregion

		#region virtual methods

		public virtual void ShowTimeSeries(IFogTimeSeriesDescription timeSeriesDescription, string id, IPoint sourcePoint)
		{
		}

		protected IFogPipeDirections AnalyzePipeDirections()
		{
			var pda = new PipeDirectionsAnalyzer { Structure = m_project.Structure };
			var pipeDirections = pda.AnalyzePipeDirections();
			return pipeDirections;
		}

		protected virtual void SetCurrentStepResultValues()
		{
		}

		#endregion

		#region SimulationTimer

		/// <summary>
		/// Only the setter attaches the step handler, and the constructor assigns the initial timer
		/// through it.
		/// </summary>
		public ISimulationTimer SimulationTimer
		{
			get
			{
				if (null == m_simulationTimer)
					m_simulationTimer = new FogSimulationTimer();
				return m_simulationTimer;
			}
			protected set
			{
				m_simulationTimer = value;
				m_simulationTimer.CurrentTimeStepChanged += SimulationTimer_CurrentTimeStepChanged;
			}
		}

		/// <summary>
		/// Runs in order: the subclass updates its values for the new step, the map is redrawn, and
		/// then external subscribers are notified.
		/// </summary>
		private void SimulationTimer_CurrentTimeStepChanged(long currentTimeStep)
		{
			SetCurrentStepResultValues();
			ResultLayerManager.RefreshMap();
			OnCurrentTimeStepChanged(currentTimeStep);
		}

		private void OnCurrentTimeStepChanged(long currentTimeStep)
		{
			try
			{
				if (CurrentTimeStepChanged != null)
					CurrentTimeStepChanged(currentTimeStep);
			}
			catch
			{
				//consume all possible exceptions as exceptions can't be properly handled seeing
				//propagating from different threads
			}
		}

		#endregion SimulationTimer

		#region Allows to manage result loading results into LPDataset

		/// <summary>
		/// The base manager has no simulation result, so CanShowTimeSeries stays false unless a
		/// subclass overrides one of the two properties.
		/// </summary>
		public virtual bool SimulationResultExists
		{
			get { return false; }
		}

		public virtual void LoadPermanentResultsToLPDataSet(ISimulationResultElementSet result, string[] manholeIds, string[] pipeIds)
		{
		}

		public virtual void LoadCurrentResultsToLPDataSet(ISimulationResultElementSet result, string[] manholeIds, string[] pipeIds)
		{
		}

		public virtual bool CanShowTimeSeries
		{
			get { return SimulationResultExists; }
		}

		#endregion

		#region show dialogs

		/// <summary>
		/// An open layers dialog is reused and activated, so at most one is opened from here.
		/// </summary>
		public void ShowLayerManagerDialog()
		{
			var mgrDialog = CommonUtils.FindOpenedForms<ResultLayersManagerDialog>().FirstOrDefault();
			if (null == mgrDialog)
			{
				mgrDialog = new ResultLayersManagerDialog(m_project);
				mgrDialog.Show(m_appContext.ApplicationWnd);
			}
			else
				mgrDialog.Activate();
		}

		#endregion

		#region unloading

		/// <summary>
		/// Each table is cleared only when the structure has it and it is not already empty.
		/// </summary>
		protected virtual void ClearSimulationResultTables()
		{
			var manholeResults = m_project.Structure[StructureConstants.ManholeResults.ELEMENT_NAME];
			if (manholeResults != null && !manholeResults.IsEmpty)
				GdbUtils.ClearTable(manholeResults.ESRITable);

			var pipeResults = m_project.Structure[StructureConstants.PipeResults.ELEMENT_NAME];
			if (pipeResults != null && !pipeResults.IsEmpty)
				GdbUtils.ClearTable(pipeResults.ESRITable);
		}

		/// <summary>
		/// The list and both result tables are emptied within a single editing operation, stopped
		/// under the clear-results label.
		/// </summary>
		public virtual void Clear()
		{
			var oper = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
			oper.StartEditing();

			ResultNames.Clear();
			ClearSimulationResultTables();

			oper.StopEditing(Resources.CLEAR_RESULTS, true);
		}

		/// <summary>
		/// Closes every open layers dialog, then every open result manager dialog.
		/// </summary>
		public virtual void Terminate()
		{
			var resultLayersManagerDialogs = CommonUtils.FindOpenedForms<ResultLayersManagerDialog>();
			foreach (var resultLayersManagerDialog in resultLayersManagerDialogs)
				resultLayersManagerDialog.Close();

			{
				var resultManagerDialogs = CommonUtils.FindOpenedForms<FogResultManagerDialog>();
				foreach (var resultManagerDialog in resultManagerDialogs)
					resultManagerDialog.Close();
			}
		}

		#endregion

		#region Time series viewer

		public virtual void OpenTimeSeriesViewer()
		{
			m_project.Structure.Simulation.TimeSeriesViewerWindows.ShowCurrentWindow();
		}

		#endregion

		#region fields

		protected ICalveNia m_project;
		protected ApplicationContext m_appContext;
		protected BaseResultsImporter m_resultsImporter;

		#endregion

		#region upper level fields and timer

		private ISimulationTimer m_simulationTimer;

		#endregion
	}
}
