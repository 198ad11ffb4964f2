/*
 * Adds the typed result list to the manager. The constructor lets the subclass build the dataset,
 * wraps that dataset in a FogResultNamesList<T>, and forwards the list's current-changed event to
 * OnCurrentObjectChanged. Importing, deleting, excluding and refreshing the current result each
 * run in a workspace editing operation that is aborted, with the exception rethrown, on failure.
 * The importer is not created by the constructor: InitializeResultManager creates it in a separate
 * call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Objects;

namespace FOG.Project.Results
{
	#region FogResultManager<T> - class

	public abstract class FogResultManager<T> : FogResultManager, IFogResultManager<T> where T: IFogResultName
	{
		#region constructor and initialization

		protected FogResultManager(ICalveNia project)
			: base(project)
		{
			// Must assign ResultNamesDataset. It runs from the base constructor, before the
			// subclass constructor body, so fields set in that body are not yet available.
			InitializeResultNamesDataset();

			ResultNames = new FogResultNamesList<T>
				{
					ResultNamesDataset = ResultNamesDataset
				};

			ResultNames.CurrentResultManagerObjectChanged += ResultNames_CurrentResultManagerObjectChanged;
		}

		protected abstract void InitializeResultNamesDataset();

		public void InitializeResultManager()
		{
			m_resultsImporter = InstantiateResultsImporter();
		}

		#endregion

		#region IFogResultManager - implementation

		IFogResultNamesList<T> IFogResultManager<T>.ResultNames
		{
			// The cast relies on the list built in the constructor being a FogResultNamesList<T>.
			get { return (IFogResultNamesList<T>)ResultNames; }
		}

		#endregion

		#region properties

		[SuppressMessage("Microsoft.Security", "CA2105:ArrayFieldsShouldNotBeReadOnly")]
		public IFogSimpleRowProviderDataset<T> ResultNamesDataset
		{
			get;
			protected set;
		}

		#endregion

		#region List of current results

		private void ResultNames_CurrentResultManagerObjectChanged(object sender, EventArgs e)
		{
			OnCurrentObjectChanged();
		}

		#endregion

		#region Import of new results to the project
		
		/// <summary>
		/// IsImportInProcess is true for the whole call and is reset in finally, even when building
		/// the external name or the import throws.
		/// </summary>
		public IResultsImportOperationSummary ImportResult(string resultFileName, IResultImportOptions importOptions)
		{
			IsImportInProcess = true;
			ResultsImportOperationSummary rios;
			try
			{
				var extRes = CreateImportingResultExternalName(resultFileName, importOptions);
				var oper = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
				oper.StartEditing();
				try
				{
					rios = ImportResultFromFile(extRes);
					// A successful summary without a result name is treated as an error, so the
					// edit is aborted and the exception propagates.
					if (rios.IsSuccessful && null == rios.ResultName)
						throw new Exception("No proper result name has been returned by successful import");
					// Only newly created entries are added to the list, and an entry flagged
					// current is added as the current item. Existing entries were already handled
					// by the import.
					if (rios.IsNewItemCreated)
					{
						if (rios.ResultName.IsCurrent)
							ResultNames.AddNewCurrentItem(rios.ResultName);
						else
							ResultNames.Add(rios.ResultName);
					}					
					oper.StopEditing(Resources.IMPORT_RESULTS, rios.IsSuccessful);
				}
				catch (Exception)
				{
					oper.AbortEditing();
					throw;
				}
			}
			finally
			{
				IsImportInProcess = false;
			}
			return rios;
		}

		/// <summary>
		/// Uses the external GUID, or a fresh GUID when that one is empty. ImportDate is the local
		/// time of this call, not the external name's date.
		/// </summary>
		protected virtual T CreateImportingResultName(IFogExternalResultName externalResultName)
		{
			var impRes = ResultNamesDataset.CreateNewItem();
			var guid = string.IsNullOrEmpty(externalResultName.GUID)
									? CommonUtils.CreateGUID()
									: externalResultName.GUID;
			impRes.GUID = guid;
			impRes.IsCurrent = externalResultName.MakeCurrent;
			impRes.ResultFile = externalResultName.FilePath;
			impRes.ImportDate = DateTime.Now;
			return impRes;
		}

		protected IFogExternalResultName CreateImportingResultExternalName(string resultFileName, IResultImportOptions importOptions)
		{
			IFogExternalResultName extRes = new FogExternalResultName();
			extRes.GUID = string.IsNullOrEmpty(importOptions.ExistingResultGuidToUse)
											? CommonUtils.CreateGUID()
											: importOptions.ExistingResultGuidToUse;
			// A batch session never makes an import current. Otherwise the import becomes current
			// when the manager defaults to that or the options ask for immediate loading; for
			// example, batch off, default false and LoadResultsImmediately true gives true.
			extRes.MakeCurrent = !IsBatchInProcess && (IsImportedResultCurrentByDefault || importOptions.LoadResultsImmediately);
			extRes.FilePath = resultFileName;
			extRes.ImportDate = DateTime.Now;
			return extRes;
		}

		#endregion

		#region deletion

		/// <summary>
		/// The cast throws InvalidCastException when the entry is not a T.
		/// </summary>
		public sealed override void Delete(IFogResultName resultName)
		{
			DeleteResultName((T)resultName);
		}

		/// <summary>
		/// The stored simulation data is removed before the list entry, and then the subclass
		/// refreshes its loaded results, all in one edit.
		/// </summary>
		protected void DeleteResultName(T resultName)
		{
			var oper = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
			try
			{
				oper.StartEditing();
				DeleteSimulationResult(resultName);
				ResultNames.Delete(resultName);
				UpdateLoadedResults();
				oper.StopEditing(Resources.DELETE_RESULTS);

			}
			catch
			{
				oper.AbortEditing();
				throw;
			}
		}

		protected virtual void DeleteSimulationResult(IFogResultName resultName)
		{ }

		#endregion

		#region exclusion from managed results list

		public sealed override void Exclude(IFogResultName resultName)
		{
			ExcludeResultName((T)resultName);
		}

		/// <summary>
		/// Like deletion, but the simulation data is left in place and only the list entry is
		/// removed.
		/// </summary>
		protected void ExcludeResultName(T resultName)
		{
			var oper = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
			try
			{
				oper.StartEditing();
				ResultNames.Delete(resultName);
				UpdateLoadedResults();
				oper.StopEditing(Resources.DELETE_RESULTS, true);

			}
			catch
			{
				oper.AbortEditing();
				throw;
			}
		}

		#endregion

		#region update of current result

		protected void UpdateCurrentResult()
		{
			var oper = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
			try
			{
				oper.StartEditing();
				ResultNames.UpdateCurrentResult();
				oper.StopEditing(Resources.UPDATE_CURRENT_RESULTS, true);
			}
			catch
			{
				oper.AbortEditing();
				throw;
			}
		}

		#endregion

		#region method overrides

		/// <summary>
		/// When an entry is marked current but Current is null, the user is asked whether to load
		/// it. Declining clears every current mark before UpdateCurrentResult runs. An already open
		/// dialog is only activated.
		/// </summary>
		public virtual void ShowManagerDialog()
		{
			var mgrDialog = CommonUtils.FindOpenedForms<FogResultManagerDialog>().FirstOrDefault();
			if (null == mgrDialog)
			{
				UpdateResultsListWithoutReloading();
				mgrDialog = new FogResultManagerDialog(m_project);
				if (IsAnyResultMarkedAsCurrent() && null == Current &&
				    m_appContext.ShowMessage(Resources.CURRENT_RESULT_WILL_BE_LOADED_IF_AGREE, Resources.QUESTION_CAPTION,
				                             MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					foreach (var resultName in ResultManagerObjects)
						resultName.IsCurrent = false;
				}
				UpdateCurrentResult(); //curren tresult is updated only and only if user agreed or it does not matter
				mgrDialog.Show(m_appContext.ApplicationWnd);
			}
			else
				mgrDialog.Activate();
		}

		#endregion
	}

	#endregion
}
