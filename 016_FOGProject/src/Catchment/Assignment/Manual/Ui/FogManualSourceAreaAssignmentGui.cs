/*
 * Drives an interactive map tool for manually assigning runoff source features to targets. On
 * start it clears the map selection, runs strategy-specific initialization, shows the dialog,
 * reselects the entries already in the dialog and subscribes to editor events. Each finished map
 * selection goes through a SelectionInterpreter, which either adds source components for the
 * current strategy's element or, when the strategy reports selected features, passes the geometry
 * to the subclass's target interpreter. Assign validates the entries, asks for confirmation when
 * assigned targets carry errors, writes them in one workspace edit operation and then clears the
 * dialog, domain and selection. Editor undo and redo reread the dialog from the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Network.Selection;
using Project_Resources = FOG.Common.Properties.Resources;

namespace FOG.Project.Catchment.Assignment.Manual.Ui
{
	/// <summary>
	/// Subclasses supply the target interpreter, the domain factory and CustomInitialize.
	/// ManualAssigner and AssignmentConfiguration must be non-null once CustomInitialize returns,
	/// because Initialize uses both right after it.
	/// </summary>
	public abstract class FogManualSourceAreaAssignmentGui : IFogManualAssignmentGui
	{
		#region Overrides

		/// <summary>
		/// Called each time a SelectionInterpreter is built, so every map selection gets a new
		/// target interpreter.
		/// </summary>
		protected abstract TargetComponentSelectionInterpreter CreateTargetSelectionInterpreter();

		/// <summary>
		/// Creates new assignment domain object of a specific strategy.
		/// </summary>
		/// <returns>The new assignment domain.</returns>
		protected abstract IFogRunoffSourceAssignmentDomain CreateNewAssignmentDomain();

		/// <summary>
		/// Initializes GUI components that are specific for different assignment strategies.
		/// </summary>
		protected abstract void CustomInitialize();

		#endregion

		#region Constants

		/// <summary>
		/// Command id of the tool that becomes current when the dialog's cancel button calls
		/// Deactivate.
		/// </summary>
		private const string SELECT_TOOL = "{C22579D1-BC17-11D0-8667-0000F8751720}";

		#endregion

		#region Constructor

		private readonly IFogExtension m_extension;

		/// <summary>
		/// The same context is passed to the dialog strategy and to MapSelection, so all three act
		/// on one application.
		/// </summary>
		protected ApplicationContext m_appContext;

		/// <summary>
		/// Owns the dialog. Its AssignmentSources and CurrentAssignmentStrategy are the state that
		/// this class and both interpreters read and change.
		/// </summary>
		protected readonly ResilientManualAssignmentDialogStrategy m_dialogStrategy;

		private readonly MapSelection m_mapSelection;

		protected FogManualSourceAreaAssignmentGui( IFogExtension extension )
		{
			m_extension = extension;
			m_appContext = new ApplicationContext( m_extension.Application );
			AssignmentToolImpl = null;
			Validator = new FogManualAssignmentValidator();
			
			// Dialog buttons route back into this class: assign writes, cancel switches tools,
			// clear resets, and a node click flashes that feature.
			m_dialogStrategy = new ResilientManualAssignmentDialogStrategy()
			{
			    Context = m_appContext,
				AssignClick = Assign,
				CancelClick = Deactivate,
				ClearClick = ClearAll,
				NodeClick = FlashFeature
			};
			m_mapSelection = new MapSelection( m_appContext );
		}

		#endregion

		#region Properties

		#region ArcMap-specific

		public IFogManualAssignmentToolImpl AssignmentToolImpl { get; private set; }

		#endregion ArcMap-specific

		protected FogManualAssignmentValidator Validator { get; set; }

		/// <summary>
		/// Null until GetOrCreateAssignDialog first creates the dialog. ClearAll and Assign use it
		/// without a null check, so they need the tool to have started once.
		/// </summary>
		public IManualAssignmentSourceComponentCollection AssignmentSources { get; private set; }
		protected IManualAssignmentSourceConstructor AssignmentSourceConstructor { get; set; }

		public IFogManualAssignmentStrategy CurrentAssignmentStrategy
		{
			get { return m_dialogStrategy.CurrentAssignmentStrategy; }
		}

		protected IFogRunoffSourceAssignmentDomain AssignmentsDomain { get; set; }
		protected IFogManualAssignmentConfiguration AssignmentConfiguration { get; set; }

		protected FogManualAssigner ManualAssigner { get; set; }

		/// <summary>
		/// Returns null when the repository has no current project.
		/// </summary>
		protected IFogStructure Structure
		{
			get
			{
			    if (Project == null)
			        return null;
			    return Project.Structure;
			}
		}

		ICalveNia Project
		{
			get
			{
				return m_extension.ProjectRepository.CurrentProject;
			}
		}

		protected IWin32Window Hwnd
		{
			get { return m_dialogStrategy.Hwnd; }
		}

		/// <summary>
		/// Virtual so a subclass can change the prompt Assign shows when assigned targets have
		/// errors.
		/// </summary>
		protected virtual string Message
		{
			get { return Project_Resources.MANUAL_ASSIGNMENT_SAVING_CONFIRMATION_IF_WARNINGS; }
		}

		/// <summary>
		/// Stops OnStarted from running twice while active, and gates Reset, Deactivate and the
		/// selection-changed handler.
		/// </summary>
		protected bool IsToolActive { get; private set; }

		#endregion

		#region IFogToolImpl members

		public void OnStarted()
		{
			// A repeated start while active returns at once, so editor handlers are never
			// subscribed twice.
			if (IsToolActive)
				return;
			IsToolActive = true;
			m_mapSelection.ClearAll();
			Initialize();
			GetOrCreateAssignDialog();
			m_dialogStrategy.ShowFormIfHidden();
			// Runs after the dialog exists so AssignmentSources is set. Handlers are registered
			// only after this, so the restored selection cannot reach OnSelectionChanged.
			CheckExistingAssimentGroupsAndRestoreSelection();
			RegisterGlobalEventHandlers();
		}

		/// <summary>
		/// AssignmentSources is replaced only when a new dialog is created, so it keeps pointing at
		/// the dialog's own collection.
		/// </summary>
		private void GetOrCreateAssignDialog()
		{
			if (m_dialogStrategy.IsDialogRequiresCreation)
			{
				m_dialogStrategy.CreateAssignDialog();
				AssignmentSources = m_dialogStrategy.AssignmentSources;
			}
		}

		/// <summary>
		/// Only the active flag and the editor subscriptions are dropped; the dialog and its
		/// entries stay as they are.
		/// </summary>
		public bool OnStoped()
		{
			IsToolActive = false;
			UnRegisterGlobalEventHandlers();
			return true;
		}

		public bool IsEnabled()
		{
			return true;
		}

		public void OnStartSelect()
		{
		}

		public void OnBreakSelect()
		{
		}

		/// <summary>
		/// A new interpreter per selection picks up the current Structure, domain and source
		/// constructor.
		/// </summary>
		public void OnStopSelect( IGeometry selection )
		{
			SelectionInterpreter interpreter = CreateMapSelectionInterpreter();

			interpreter.ReadAssignmentsFromSelection( selection );
		}

		private SelectionInterpreter CreateMapSelectionInterpreter()
		{
			SelectionInterpreter interpreter =
				new SelectionInterpreter( m_dialogStrategy )
				{
					AssignmentSourceConstructor = AssignmentSourceConstructor,
					MapSelection = m_mapSelection,
					TargetSelectionInterpreter = CreateTargetSelectionInterpreter(),
					Structure = Structure,
					AssignmentsDomain = AssignmentsDomain
				};
			return interpreter;
		}

		/// <summary>
		/// Key code 27 discards the pending entries through ClearAll, 13 commits them through
		/// Assign, and any other key does nothing.
		/// </summary>
		public void OnKeyDown( int keyCode, int shift )
		{
			if (keyCode == 27)
			{
				ClearAll();
				return;
			}
			if (keyCode == 13)
			{
				Assign();
				return;
			}
		}

		public void OnKeyUp( int keyCode, int shift )
		{
		}

		public void OnMouseDown( int button, int shift, int x, int y )
		{
		}

		public void OnMouseMove( int button, int shift, int x, int y )
		{
		}

		public void OnMouseUp( int button, int shift, int x, int y )
		{
		}

		#endregion

		/// <summary>
		/// The dialog entries belong to the previous project, so they are dropped. IsToolActive is
		/// not changed here.
		/// </summary>
		public void OnCurrentProjectChanged()
		{
			UnRegisterGlobalEventHandlers();
			m_dialogStrategy.CloseDialog();
			if (AssignmentSources != null)
				AssignmentSources.Clear();
		}

		public void Reset()
		{
			if (IsToolActive)
				ClearAll();
		}

		/// <summary>
		/// Makes another command the current tool. Any failure is written to the trace and
		/// otherwise ignored.
		/// </summary>
		protected void Deactivate()
		{
			if (IsToolActive)
			{
				try
				{
					m_appContext.CurrentTool = m_appContext.GetCommandItem( SELECT_TOOL );
				}
				catch (Exception e)
				{
					System.Diagnostics.Trace.WriteLine( e );
				}
			}
		}

		#region Extension eventhandlers registration

		/// <summary>
		/// A failure to subscribe is only traced, so the tool still runs but then does not react to
		/// editor events.
		/// </summary>
		private void RegisterGlobalEventHandlers()
		{
			try
			{
				IFogEditorEvents editorEvents = m_extension.Editor.EditorEvents;
				editorEvents.OnSelectionChanged += OnSelectionChanged;
				editorEvents.BeforeStopEditing += EditorEvents_BeforeStopEditing;
				editorEvents.OnUndo += EditorEvents_OnUndoRedo;
				editorEvents.OnRedo += EditorEvents_OnUndoRedo;
			}
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLine( e );
			}
		}

		/// <summary>
		/// Called on stop, on project change and when editing stops, so it can run when handlers
		/// are already detached. Exceptions are discarded.
		/// </summary>
		private void UnRegisterGlobalEventHandlers()
		{
			try
			{
				IFogEditorEvents editorEvents = m_extension.Editor.EditorEvents;
				editorEvents.OnSelectionChanged -= OnSelectionChanged;
				editorEvents.BeforeStopEditing -= EditorEvents_BeforeStopEditing;
				editorEvents.OnUndo -= EditorEvents_OnUndoRedo;
				editorEvents.OnRedo -= EditorEvents_OnUndoRedo;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// With save, pending entries are written while the edit session is still open. The tool
		/// then shuts down as on a project change, and IsToolActive is cleared here directly.
		/// </summary>
		private void EditorEvents_BeforeStopEditing( bool save )
		{
			if (save)
				Assign();
			UnRegisterGlobalEventHandlers();
			m_dialogStrategy.CloseDialog();
			if (AssignmentSources != null)
				AssignmentSources.Clear();
			IsToolActive = false;
		}

		/// <summary>
		/// Undo or redo can change the assignment rows, so the dialog is rebuilt from the database
		/// for the same source names.
		/// </summary>
		private void EditorEvents_OnUndoRedo()
		{
			SynchronizeDialogContentWithDatabase();
		}

		#endregion

		/// <summary>
		/// A selection change from outside the tool discards the pending entries. MapSelection
		/// raises IgnoreSelectionEvents around its own changes so they do not trigger this.
		/// </summary>
		private void OnSelectionChanged()
		{
			if (IsToolActive && !m_mapSelection.IgnoreSelectionEvents)
				ClearAll();
		}

		#region Restore map selection and recreate assignment group

		/// <summary>
		/// Selects on the map every source and target still in the dialog, then drops top-level
		/// sources whose rows no longer exist. Example: sources A and B, where B's row was deleted.
		/// After RemoveAllExistingIdsFromSet the set holds only B, so B is removed from
		/// AssignmentSources.
		/// </summary>
		private void CheckExistingAssimentGroupsAndRestoreSelection()
		{
			FogNamedHashsets<string> itemIdsInAssignment = GetAllItemsInvolvedInManualAssignment();
            
			if (itemIdsInAssignment.Count == 0)
				return;

			m_mapSelection.RestoreMapSelection(Structure, itemIdsInAssignment);
			RemoveAllExistingIdsFromSet( itemIdsInAssignment );
			RemoveAssignmentEntitiesCorrespondingToIds( itemIdsInAssignment );
		}

		/// <summary>
		/// The lambda is first declared as null so it can call itself for each source's targets.
		/// IDs are grouped by element internal name.
		/// </summary>
		private FogNamedHashsets<string> GetAllItemsInvolvedInManualAssignment()
		{
			FogNamedHashsets<string> ids = new FogNamedHashsets<string>();

			Action<IManualAssignmentComponentCollection> restoreSelection = null;

			restoreSelection = sourceComponents => {
				foreach (IManualAssignmentComponent component in sourceComponents)
				{
					ids.AddItem( component.Element.InternalName, component.ID );
					if (component is IManualAssignmentSource)
					{
						restoreSelection( ( ( IManualAssignmentSource )component ).AssignmentTargets );
					}
				}
			};
			restoreSelection( AssignmentSources );

			return ids;
		}

		/// <summary>
		/// Afterwards ids holds only IDs with no matching row. One search runs per element that
		/// still has IDs, reusing a single filter whose fields and where clause are replaced each
		/// time.
		/// </summary>
		private void RemoveAllExistingIdsFromSet( FogNamedHashsets<string> ids )
		{
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter( String.Empty, String.Empty );
			foreach (string elementName in ids.Names)
			{
				List<string> existingItemsIds = ids[elementName].ToList();
				if (existingItemsIds.Any())
				{
					IFogElement element = Structure[elementName];
					queryFilter.SubFields = FogQueryConstructor.MakeFieldsList( element, true, false, element.Fields.IDFieldName );
					queryFilter.WhereClause = FogQueryConstructor.IdFieldInList( element.Fields.IDField.ESRIName, existingItemsIds );
					using (FOGCursor rows = FOGCursor.MakeSearchCursor( element.ESRIFeatureClass, queryFilter, true ))
					{
						foreach (IRow row in rows.Rows)
						{
							// Rows with an empty ID value are skipped, so their IDs remain in the
							// set.
							string id = element.GetRowValue<string>( row, element.Fields.IDFieldName );
							if (!String.IsNullOrEmpty( id ))
								ids.RemoveItem( elementName, id );
						}
					}
				}
			}

			CommonUtils.ReleaseComObject( queryFilter );
		}

		private void RemoveAssignmentEntitiesCorrespondingToIds( FogNamedHashsets<string> ids )
		{
			if (ids.Count == 0)
				return;
			// Matches by both element internal name and ID, so equal IDs in different elements are
			// kept apart.
			AssignmentSources.RemoveAllWhere( sourceComponent =>
				ids.ContainsItem( sourceComponent.Element.InternalName, sourceComponent.ID ) );
		}

		#endregion

		#region Clear

		/// <summary>
		/// Clears the selection of the strategy element and its targets with events ignored,
		/// redraws the selection phase, lets the subclass refresh, then empties the dialog and the
		/// domain.
		/// </summary>
		public void ClearAll()
		{
			IActiveView activeView = m_appContext.ActiveView;
			m_mapSelection.ClearSelectionForAssignments( CurrentAssignmentStrategy );
			activeView.PartialRefresh( esriViewDrawPhase.esriViewGeoSelection, null, activeView.Extent );
			DoCustomRefresh();
			AssignmentSources.Clear();
			ClearAssignmentCollection();
		}

		/// <summary>
		/// Hook for subclasses that draw more than the geo-selection phase. The base version does
		/// nothing.
		/// </summary>
		protected virtual void DoCustomRefresh()
		{
		}

		#endregion

		#region Assign

		public void Assign()
		{
			// With an empty dialog, Assign acts as a reset and makes no edit.
			if (!AssignmentSources.Any())
			{
				ClearAll();
				return;
			}

			// Validation runs before the warnings refresh so the dialog shows the errors that
			// CheckExistingErrors then reads.
			Validate();
			m_dialogStrategy.UpdateAllWarnings();

			// Only errors on targets whose assignment is set lead to the prompt. Answering No
			// returns with every entry still pending.
			bool isErrorsExist = CheckExistingErrors( AssignmentSources );
			if (isErrorsExist &&
				DialogResult.No == CommonUtils.ShowMessage( Hwnd,
					Message,
					Project_Resources.WARNING_CAPTION,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1 ))
				return;

			Cursor.Current = Cursors.WaitCursor;
			// All writes share one edit operation. On an exception it is aborted and the error is
			// shown, and ClearAll still runs afterwards, dropping the entries.
			FogWorkspaceEditingOperation operation = FogWorkspaceEditingOperation.Create( Structure.Workspace );
			try
			{
				operation.StartEditing();
				ManualAssigner.AssignmentDomain = AssignmentsDomain;
				ManualAssigner.Assign();
				// Runs before StopEditing, so the dialog is reread while the edit operation is
				// still open.
				SynchronizeDialogContentWithDatabase();
				operation.StopEditing( Project_Resources.MANUAL_ASSIGNMENT_OPERATION );
			}
			catch (Exception e)
			{
				operation.AbortEditing();
				CommonUtils.ShowErrorMessage( Hwnd, e.ToString() );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			ClearAll();
		}

		#region Validation

		private void Validate()
		{
			Validator.AssignmentSources = AssignmentSources;
			Validator.CurrentAssignmentStrategy = CurrentAssignmentStrategy;
			Validator.ValidateNewAssignments();
		}

		/// <summary>
		/// Recurses from sources into their targets and returns true at the first assigned target
		/// whose component or target errors are non-empty. Any component that is not a source is
		/// cast to IManualAssignmentTarget, and the cast throws for any other kind.
		/// </summary>
		private bool CheckExistingErrors( IEnumerable<IManualAssignmentComponent> assignmentSources )
		{
			foreach (IManualAssignmentComponent component in assignmentSources)
			{
				if (component is IManualAssignmentSource)
				{
					if (CheckExistingErrors( ( ( IManualAssignmentSource )component ).AssignmentTargets ))
						return true;
				}
				else
				{
					var target = ( IManualAssignmentTarget )component;
					if (target.Assignment.IsAssigned)
					{
						if (component.Errors.Count > 0 || target.Errors.Count > 0)
							return true;
					}
				}
			}
			return false;
		}

		#endregion

		#region Flashing elements

		/// <summary>
		/// Searches the element's feature class by ID field and uses only the first row. If the
		/// shape is empty or the element has no layer, a warning replaces the flash. Exceptions
		/// from the lookup are caught and dropped.
		/// </summary>
		private void FlashFeature( IManualAssignmentComponent assignmentComponent )
		{
			try
			{
				var element = assignmentComponent.Element;
				IQueryFilter queryFilter = GdbUtils.CreateQueryFilter( String.Empty,
					FogQueryConstructor.FieldEquals( element.Fields.IDField.ESRIName, assignmentComponent.ID ) );
				using (FOGCursor cursor = FOGCursor.MakeSearchCursor( element.ESRIFeatureClass, queryFilter, true ))
				{
					if (cursor.GetNext())
					{
						if (!GeometryUtils.IsNullOrEmpty( cursor.CurrentFeature.Shape ) && element.ESRIFeatureLayer != null)
						{
							m_appContext.DefaultMapContext.FlashFeature( element.ESRIFeatureLayer, cursor.CurrentFeature );
						}
						else if (GeometryUtils.IsNullOrEmpty( cursor.CurrentFeature.Shape ))
						{
							CommonUtils.ShowWarningMessage( Project.OwnerHWnd, Project_Resources.ITEM_TO_FLASH_HAS_EMPTY_GEOMETRY );
						}
						else if (element.ESRIFeatureLayer == null)
						{
							CommonUtils.ShowWarningMessage( Project.OwnerHWnd,
								String.Format( Project_Resources.LAYER_FOR_FEATURE_CLASS_NOT_AVAILABLE,
									element.ESRIFeatureClass.AliasName ) );
						}
					}
				}
				CommonUtils.ReleaseComObject( queryFilter );
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#endregion

		#region Initialization of the tool

		/// <summary>
		/// The configuration is loaded only while it has no area groups, so a later start reuses
		/// the groups already loaded. The domain is created on the first call and emptied after
		/// that.
		/// </summary>
		public void Initialize()
		{
			CustomInitialize();
			ManualAssigner.Initialize();
			if (AssignmentConfiguration.AreaAssignmentGroups.Count == 0)
			{
				AssignmentConfiguration.Load();
			}
			m_dialogStrategy.AssignmentConfiguration = AssignmentConfiguration;
			ClearAssignmentCollection();
		}

		/// <summary>
		/// Source names are captured before the dialog is emptied. A fresh interpreter then rereads
		/// those sources from the database, which refills the domain, the dialog and the map
		/// selection. With no sources captured, ReadSourceComponentsByIds returns early and the
		/// dialog stays empty.
		/// </summary>
		protected void SynchronizeDialogContentWithDatabase()
		{
			if (AssignmentsDomain == null)
				AssignmentsDomain = CreateNewAssignmentDomain();
			else
			{
				AssignmentsDomain.Clear();
			}

			List<ISimplifiedRowName> sourceComponents =
				AssignmentSources.Select( source => source.Name ).ToList();

			AssignmentSources.Clear();

			m_mapSelection.ClearAll();

			SelectionInterpreter interpreter = CreateMapSelectionInterpreter();

			interpreter.ReadSourceComponentsByIds( sourceComponents );
		}

		/// <summary>
		/// After the first call the same domain object is emptied rather than replaced, so it stays
		/// the one the interpreters and ManualAssigner were given.
		/// </summary>
		protected void ClearAssignmentCollection()
		{
			if (AssignmentsDomain == null)
				AssignmentsDomain = CreateNewAssignmentDomain();
			else
			{
				AssignmentsDomain.Clear();
			}
		}

		#endregion

		#region MapSelection class

		/// <summary>
		/// Wraps the tool's own map selection changes and raises IgnoreSelectionEvents while they
		/// run.
		/// </summary>
		protected class MapSelection
		{
			#region constants

			/// <summary>
			/// Command id run by ClearAll.
			/// </summary>
			private const string CLEAR_SELECTION_COMMAND = "{37C833F3-DBFD-11D1-AA7E-00C04FA37860}";

			#endregion

			public MapSelection( ApplicationContext context )
			{
				Context = context;
			}

			private ApplicationContext Context { get; set; }

			public void ClearSelectionForAssignments( IFogManualAssignmentStrategy assignmentStrategy )
			{
				// The flag is reset in finally, so an exception cannot leave selection events
				// ignored. FireSelectionChangedEvent is raised while the flag is still set.
				IgnoreSelectionEvents = true;
				try
				{
					if (assignmentStrategy != null)
					{
						ClearSelection( assignmentStrategy.Element );
						foreach (IFogAssignTargetClass target in assignmentStrategy.Targets)
						{
							ClearSelection( target.Element );
						}
					}
					Context.DefaultMapContext.FireSelectionChangedEvent();
				}
				finally
				{
					IgnoreSelectionEvents = false;
				}
			}

			/// <summary>
			/// Skips a null element, and any layer that is missing or does not support feature
			/// selection.
			/// </summary>
			private void ClearSelection( IFogElement element )
			{
				if (element != null)
				{
					var featureSelection = element.ESRIFeatureLayer as IFeatureSelection;
					if (featureSelection != null)
						featureSelection.Clear();
				}
			}

			public void RestoreMapSelection( IFogStructure structure, FogNamedHashsets<string> groupedItemIds )
			{
				IgnoreSelectionEvents = true;

				try
				{
					var selector = new MapFeaturesSelector()
					{
						Structure = structure,
						Map = Context.DefaultMapContext,
						AllElementNames = groupedItemIds.Names,
					};

					selector.SelectMapFeaturesByElementNames( groupedItemIds );
				}
				finally
				{
					IgnoreSelectionEvents = false;
				}
			}

			/// <summary>
			/// Overload for target IDs grouped with LINQ GroupBy; the group keys become the element
			/// names.
			/// </summary>
			public void RestoreMapSelection( IFogStructure structure, IEnumerable<IGrouping<string, string>> groupedItemIds )
			{
				IgnoreSelectionEvents = true;

				try
				{
					var selector = new MapFeaturesSelector()
					{
						Structure = structure,
						Map = Context.DefaultMapContext,
						AllElementNames = groupedItemIds.Select( group => group.Key ).ToList(),
					};

					selector.SelectMapFeaturesByElementNames( groupedItemIds );
				}
				finally
				{
					IgnoreSelectionEvents = false;
				}
			}

			/// <summary>
			/// Puts the IDs into a new set under this element's name and selects them through the
			/// first overload.
			/// </summary>
			public void SelectAndRefreshByObjectId( IFogElement element, IEnumerable<string> objectIds )
			{
				FogNamedHashsets<string> hashstes = new FogNamedHashsets<string>();
				hashstes.AddSetKnowToBeNew( element.InternalName, objectIds.ToArray() );
				RestoreMapSelection( element.Structure, hashstes );
			}

			public bool IgnoreSelectionEvents { get; private set; }

			/// <summary>
			/// Runs the clear-selection command without setting IgnoreSelectionEvents. OnStarted
			/// calls it before the editor handlers are registered.
			/// </summary>
			public void ClearAll()
			{
				Context.ExecuteCommand( CLEAR_SELECTION_COMMAND );
			}
		}

		#endregion

		#region SelectionInterpretator

		/// <summary>
		/// Turns a map geometry or a list of row names into dialog entries, domain participants and
		/// a map selection. The caller sets its properties before use.
		/// </summary>
		protected class SelectionInterpreter
		{
			public SelectionInterpreter( ResilientManualAssignmentDialogStrategy dialogStrategy )
			{
				DialogStrategy = dialogStrategy;
			}

			#region Strategy access

			private ResilientManualAssignmentDialogStrategy DialogStrategy { get; set; }
			public IManualAssignmentSourceConstructor AssignmentSourceConstructor { get; set; }
			public FogManualSourceAreaAssignmentGui.TargetComponentSelectionInterpreter TargetSelectionInterpreter { get; set; }
			public IFogRunoffSourceAssignmentDomain AssignmentsDomain { get; set; }

			public MapSelection MapSelection { get; set; }
			public IFogStructure Structure { get; set; }

			private IFogManualAssignmentStrategy CurrentAssignmentStrategy
			{
				get { return DialogStrategy.CurrentAssignmentStrategy; }
			}

			private IManualAssignmentSourceComponentCollection AssignmentSources
			{
				get { return DialogStrategy.AssignmentSources; }
			}

			#endregion

			/// <summary>
			/// The form is shown even when there is no strategy or element, in which case nothing
			/// else happens. While the strategy reports no selected features, the geometry selects
			/// sources; otherwise it becomes a target. Every target of every source is reselected
			/// afterwards.
			/// </summary>
			public void ReadAssignmentsFromSelection( IGeometry selection )
			{
				DialogStrategy.ShowFormIfHidden();
				var strategy = CurrentAssignmentStrategy;
				if (strategy == null || strategy.Element == null)
					return;
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					if (!strategy.HasSelectedFeatures())
					{
						ReadSourceComponentsBySelection( selection );
					}
					else
					{
						TargetSelectionInterpreter.AddSelectionAsNewAssignmentTarget( selection );
					}
					SelectAllAssignmentTargets();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}

			private void ReadSourceComponentsBySelection( IGeometry selection )
			{
				IEnumerable<ISimplifiedRowName> sourceNamesInGeometry =
					CurrentAssignmentStrategy.GetFeatureData( selection, CursorOptions.None );

				ReadSourceComponentsByIds( sourceNamesInGeometry );
			}

			/// <summary>
			/// Empty input returns before the domain or the dialog changes. Otherwise the names
			/// join the domain under the strategy element, one source is built per name and
			/// appended, and every non-empty source ID in the dialog is selected. Example: 2
			/// sources already present plus 3 names read gives 5 selected IDs.
			/// </summary>
			public void ReadSourceComponentsByIds( IEnumerable<ISimplifiedRowName> sourceNames )
			{
				var assignmentStrategy = CurrentAssignmentStrategy ;

				if (!sourceNames.Any())
				{
					return;
				}

				AssignmentsDomain.AppendParticipants( assignmentStrategy.Element.InternalName, sourceNames.Select(name=>name.Id).ToArray() );

				List<IManualAssignmentSource> assignments =
					sourceNames.Select( sourceName =>
						AssignmentSourceConstructor
							.ConstructAssignmentSource( assignmentStrategy, sourceName,
								AssignmentsDomain ) ).ToList();

				AssignmentSources.AddRange( assignments );

				IEnumerable<string> sourceAssignmentIdsAppendableToMap = AssignmentSources
					.Where( sourceAssignment => !String.IsNullOrEmpty( sourceAssignment.ID ) )
					.Select( sourceAssignment => sourceAssignment.ID );
				
				MapSelection.SelectAndRefreshByObjectId( assignmentStrategy.Element,
					sourceAssignmentIdsAppendableToMap );
			}

			/// <summary>
			/// Targets are grouped by element internal name so each element gets one group of IDs.
			/// </summary>
			private void SelectAllAssignmentTargets()
			{
				MapSelection.RestoreMapSelection( Structure, AssignmentSources
					.SelectMany( source => source.AssignmentTargets )
					.GroupBy( target => target.Element.InternalName, target => target.ID ) );
			}
		}

		#endregion

		#region Target Selection Interpreter

		/// <summary>
		/// Subclasses decide how a geometry becomes a target of the current sources. They reach the
		/// dialog's entries and strategy through the same dialog strategy.
		/// </summary>
		protected abstract class TargetComponentSelectionInterpreter
		{
			protected TargetComponentSelectionInterpreter( ResilientManualAssignmentDialogStrategy dialogStrategy )
			{
				DialogStrategy = dialogStrategy;
			}

			#region Stategy access

			private ResilientManualAssignmentDialogStrategy DialogStrategy { get; set; }

			public IFogStructure Structure { get; set; }
			public IManualAssignmentSourceConstructor AssignmentSourceConstructor { get; set; }
			public IFogRunoffSourceAssignmentDomain AssignmentsDomain { get; set; }

			protected IFogManualAssignmentStrategy CurrentAssignmentStrategy
			{
				get { return DialogStrategy.CurrentAssignmentStrategy; }
			}

			protected IManualAssignmentSourceComponentCollection AssignmentSources
			{
				get { return DialogStrategy.AssignmentSources; }
			}

			protected IWin32Window Hwnd
			{
				get { return DialogStrategy.Hwnd; }
			}

			#endregion

			/// <summary>
			/// Called by ReadAssignmentsFromSelection when the strategy reports selected features,
			/// before all targets are reselected.
			/// </summary>
			public abstract void AddSelectionAsNewAssignmentTarget( IGeometry selection );

		}

		#endregion
	}
}
