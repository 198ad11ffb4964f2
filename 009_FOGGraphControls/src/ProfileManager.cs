using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using ApplicationContext = FOG.Common.ApplicationContext;
using FOG.Common.Properties;
using FOG.GraphControls.Controls.Layout;
using FOG.GraphControls.Management.ProfileAdapting;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
	/// <summary>
	/// Provides functionality to manage the profile-related dockable windows
	/// to show, save and load longitudinal sections.
	/// </summary>
	public sealed class ProfileManager : IFogProfileManager, IFOGGraphProvider, IProfileMirrorSource, IFogProfileManagerImpl
	{
		#region Interface IFogProfileManager

		#region Private Fields

		/// <summary>
		/// special FogExtension, reference to the application.
		/// </summary>
		private IFogExtension m_fogExtension;

		/// <summary>
		/// current project
		/// </summary>
		private ICalveNia m_currentProject;

		/// <summary>
		/// The <see cref="ApplicationContext"/> that is used by the Longitudinal Profile.
		/// </summary>
		private ApplicationContext m_appContext;

		/// <summary>
		/// The current user
		/// </summary>
		private IFogUser m_user;

		/// <summary>
		/// Longitudinal Profile Dataset
		/// </summary>
		private ILongitudinalProfileDataset m_profileDataset;

		/// <summary>
		/// Longitudinal Profile BackgroundDataset
		/// </summary>
		private ILongitudinalProfileDataset m_profileBackDataset;

		/// <summary>
		/// ProfileConverter (in graphcontrols.management)
		/// converts logic project objects to profile dataset
		/// </summary>
		private readonly Management.ProfileConverter m_profileConverter;

		/// <summary>
		/// switch, if the longitudinal section events are initialized (so that initializing is only done once)
		/// </summary>
		private bool m_areLPEventsInitialized;

		/// <summary>
		/// LongitudinalSectionManager
		/// </summary>
		private LongitudinalSectionManager m_longSectionManager;

		/// <summary>
		/// Management class for profiles on layouts.
		/// </summary>
		private Management.ProfilePrintLayoutManager m_profilePrintLayoutManager;

		/// <summary>
		/// The undo event handler, which is subscribed to the editor events interface.
		/// <remarks>Necessary for unsubscribing</remarks>
		/// </summary>
		private IFOGEditorEvents_OnUndoEventHandler m_undoEventHandler;

		/// <summary>
		/// The redo event handler, which is subscribed to the editor events interface.
		/// <remarks>Necessary for unsubscribing</remarks>
		/// </summary>
		private IFOGEditorEvents_OnRedoEventHandler m_redoEventHandler;

		/// <summary>
		/// The stop editing event handler, which is subscribed to the editor events interface.
		/// <remarks>Necessary for unsubscribing</remarks>
		/// </summary>
		private IFOGEditorEvents_OnStopEditingEventHandler m_stopEditingEventHandler;

		/// <summary>
		/// Switch on, if elements have required a refresh, e.g. if the user changed the network view.
		/// </summary>
		private bool m_elementRequestedRefresh;

		#endregion Private Fields

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ProfileManager"/> class.
		/// </summary>
		public ProfileManager()
		{
			this.m_profileConverter = new Management.ProfileConverter();
		}

		#endregion Constructor

		#region IFogProfileManager methods

		/// <summary>
		/// Initializes this instance with specified <see cref="IFogExtension" />.
		/// </summary>
		/// <param name="fogExtension">The <see cref="IFogExtension"/>.</param>
		public void Initialize(IFogExtension fogExtension)
		{
			// Initialize runs at most once; a second call is ignored, and a null extension leaves
			// the instance uninitialised so a later call can still set it up.
			if(m_fogExtension != null)
				return;

			m_fogExtension = (fogExtension);

			if(m_fogExtension != null)
			{
				var projectRepository = m_fogExtension.ProjectRepository;
				// This handler closes the window, drops the subscriptions and re-reads project,
				// engine and user each time the current project changes.
				projectRepository.OnCurrentProjectChanged += this.OnCurrentProjectChanged;

				this.m_appContext = new ApplicationContext(m_fogExtension.Application);
				UpdateProjectDependentObjects();

				// Created last because the layout manager receives this instance and may call back
				// into it.
				m_profilePrintLayoutManager = new Management.ProfilePrintLayoutManager(m_fogExtension, this);
			}
			else
			{
				m_user = null;
			}
		}

		/// <summary>
		/// Called when a new <code>LongitudalProfileDialogImplementation</code> is created.
		/// </summary>
		/// <param name="implementation"></param>
		public void OnNewProfileWindowImplementation(IFogDockableWindowImpl implementation)
		{
			// Handlers on the previous dialog instance are removed first; otherwise they would
			// keep firing for a window that has been replaced.
			if(this.LongitudinalProfileDialogImpl != null)
			{
				this.UnsubscribeFromProfileImportantEvents();
			}

			this.m_currentProject = m_fogExtension.ProjectRepository.CurrentProject;
			// With no current project the dialog reference is cleared, so the subscribe step below
			// attaches nothing.
			this.LongitudinalProfileDialogImpl = (m_currentProject != null) ? (LongitudalProfileDialog)implementation.WindowUserData : null;
			
			this.SubscribeToProfileImportantEvents();
		}

		/// <summary>
		/// Updates and saves all information on the ProfileManager which belongs to the current logic project.
		/// </summary>
		private void UpdateProjectDependentObjects()
		{
			this.m_currentProject = m_fogExtension.ProjectRepository.CurrentProject;
				
			// Without a project the engine is set to -1, a value that is no named ProjectTypes
			// member, so settings never match a real engine.
			FOG.GraphControls.Settings.BaseSetting.CurrentEngine = (m_currentProject != null) ? m_currentProject.ProjectType : (ProjectTypes)(-1);

			if(m_currentProject != null)
			{
				this.m_user = m_fogExtension.ConfigurationManager.CurrentUser;
			}
			else
			{
				this.m_user = null;
			}
		}

		/// <summary>
		/// Mirrors the profile in the current longitudinal profile dockable window to the current layout.
		/// </summary>
		public void MirrorProfileToLayoutElement()
		{
			this.m_profilePrintLayoutManager.MirrorProfileToLayoutElement();
		}

		/// <summary>
		/// Converts the selected or default profile element to graphics.
		/// </summary>
		public void ConvertSelectedOrDefaultProfileElementToGraphics()
		{
			IConvertableToGraphics profileElement =
				 this.m_profilePrintLayoutManager.FindProfileElementInLayout() as IConvertableToGraphics;
			
			if(profileElement == null)
			{
				m_appContext.ShowWarningMessage(Resources.NO_ELEMENT_FOUND_SUITABLE_FOR_CONVERTING_TO_GRAPHICS);
				return;
			}

			using(var dialog = new ConvertToGraphicsDialog())
			{
				dialog.SetHelpFactory(m_fogExtension.HelpFactory);
				if(dialog.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
				{
					this.m_profilePrintLayoutManager.ConvertProfileElementToGraphics((IElement)profileElement, dialog.ConvertingSettings);
				}
			}
		}

		/// <summary>
		/// Loads and shows the <see cref="LongitudinalSectionManager"/>.<br />
		/// If it is not visible before, it is shown. If it is visible, it is imported and activated.
		/// </summary>
		public void LoadProfileManager()
		{
			this.LoadLongitudinalSectionManager(false);
		}

		/// <summary>
		/// Loads the map selection with the <see cref="LongitudinalSectionManager"/>.
		/// </summary>
		public void LoadProfileManagerWithMapSelection()
		{
			this.LoadLongitudinalSectionManager(true);
		}

		/// <summary>
		/// Shows a dialog with batch printing and exporting of sections.
		/// </summary>
		public void BatchPrintExportProfiles()
		{
			m_profilePrintLayoutManager.BatchPrintExportProfiles();
		}

		/// <summary>
		/// Loads a current profile for the <see cref="IFogLongitudinalSection"/> and shows it in
		/// the dockable window.
		/// </summary>
		/// <param name="longitudinalSection">current activated <see cref="IFogLongitudinalSection"/></param>
		/// <remarks>Changes nothing on the logic project.</remarks>
		public void LoadSectionToLongitudinalProfile(IFOGLongitudinalSection longitudinalSection)
		{
			this.InitProfileConverter();
			this.m_profileDataset = this.GetProfileDatasetForLongitudinalSection(longitudinalSection);
			// A background profile is built only when the section names a background section; an
			// empty ID leaves it null and nothing is drawn behind.
			this.m_profileBackDataset = (!string.IsNullOrEmpty(longitudinalSection.BackgroundSectionID))
											? this.GetBackgroundProfileDatasetForLongitudinalSection(longitudinalSection)
											: null;

			this.CollectTerrainLevelForProfile(this.m_profileDataset);
			this.ShowLongitudinalProfileWithData();
		}

		/// <summary>
		/// Loads selected sections in map to profile and shows the specified profile as dockable window.
		/// </summary>
		public void LoadMapSelectionToProfile()
		{
			try
			{
				InitProfileConverter();
				m_profileDataset = this.GetProfileDatasetForMapSelection();
				m_profileBackDataset = null;

				CollectTerrainLevelForProfile(m_profileDataset);

				ShowLongitudinalProfileWithData();
			}
			catch(Exception ex)
			{
				ShowExceptionOnScreen(ex);
			}
		}

		/// <summary>
		/// Closes the longitudinal profile window, if it exists and saves all current user data.
		/// </summary>
		public void CloseProfileWindow()
		{
			try
			{
				if(this.DockableWindow != null && DockableWindow.IsVisible())
				{
					// closes the lp-window
					this.DockableWindow.Show(false);

					// clears the lp-window
					this.LongitudinalProfileDialogImpl.LoadData(null);
					this.LongitudinalProfileDialogImpl.LoadBackData(null);
					this.OnProfileDatasetReplaced();

					// writes new settings to dll
					if(m_user != null)
					{
						this.LongitudinalProfileDialogImpl.SetAllSettings();
						m_user.SaveSettings();
					}
				}
			}
			catch(Exception)
			{
				m_appContext.ShowErrorMessage(Resources.ERROR_CLOSE_DOCKABLE_WINDOW_LP);
			}
		}

		/// <summary>
		/// shows ProfileOptions
		/// </summary>
		public void ShowProfileOptions()
		{
			try
			{
				using(ProfileOptionsDialog dialog = new ProfileOptionsDialog())
				{
					dialog.SettingManager = m_fogExtension.Options;
					dialog.SetHelpFactory(m_fogExtension.HelpFactory);
					dialog.Settings = LongitudinalProfileDialogImpl.Settings;

					// The handler is removed after the modal dialog returns so the short-lived
					// dialog holds no reference to this manager.
					dialog.OnChangeOptions += OnProfileSettingsChanges;
					dialog.ShowDialog(m_appContext.ApplicationWnd);
					dialog.OnChangeOptions -= OnProfileSettingsChanges;
				}
			}
			catch(Exception)
			{
				m_appContext.ShowErrorMessage(Resources.ERROR_OPTION_PROFILE);
			}
		}

		/// <summary>
		/// Deactivates the profile manager, e.g. for disabling its events and sets it as non-active.
		/// </summary>
		/// <remarks>Call this method, when the current logic project changes.</remarks>
		public void DeactivateAllEvents()
		{
			//unsubscribe eventhandler: undo, redo and stop editing
			this.UnsubscribeFromProfileImportantEvents();
		}

		/// <summary>
		/// Zooms the map to the extent of the current longitudinal section extended by the
		/// environment border.
		/// </summary>
		/// <exception cref="NoCurrentProfileException">when no current profile is existing.</exception>
		public void ZoomMapToCurrentLongitudinalSection()
		{
			ILongitudinalProfileDataset longitudinalSection = this.m_profileDataset;

			if(longitudinalSection == null)
			{
				throw new NoCurrentProfileException();
			}

			if(longitudinalSection.LongitudinalPath != null)
			{
				// The envelope is copied before projecting so the section path's own envelope
				// stays in its original spatial reference.
				var sectionEnvelope = GeometryUtils.Project<IEnvelope>(GeometryUtils.CreateCopy<IEnvelope>(longitudinalSection.LongitudinalPath.Envelope), m_appContext.FocusMap);
				// The 10 is passed to SetMapExtent with the envelope as the extra border around
				// the section.
				m_appContext.DefaultMapContext.SetMapExtent(sectionEnvelope, 10);
				m_appContext.DefaultMapContext.Refresh();
			}
		}

		/// <summary>
		/// Is fired when the graph control changes its appearance (e.g. zooming, scrolling...).
		/// </summary>
		public event OnGraphChanged GraphChanged;

		/// <summary>
		/// Draws the current graph to a custom rectangle.
		/// </summary>
		/// <param name="graphics">The <see cref="Graphics"/> object to draw the graph to.</param>
		/// <param name="rectangle">The <see cref="Rectangle"/> to print the graph to.</param>
		/// <param name="scaleSymbols">Indicates, if the symbols should be scaled to the rectangle. Transform the rectangle using matrices in <see cref="Graphics"/> if you do not want the image scaled.</param>
		public void DrawToCustomRectangle(Graphics graphics, Rectangle rectangle, bool scaleSymbols)
		{
			if(LongitudinalProfileDialogImpl != null)
			{
				LongitudinalProfileDialogImpl.DrawToCustomRectangle(graphics, rectangle, scaleSymbols);
			}
		}

		#endregion

		#region IFOGGraphProvider methods

		/// <summary>
		/// Fires the OnGraphChanged method, but doesn't raise exceptions.
		/// </summary>
		public void OnGraphChanged()
		{
			// Subscriber exceptions are only traced, so a failing layout listener cannot break the
			// chart interaction that raised the event.
			try
			{
				if(this.GraphChanged != null)
				{
					this.GraphChanged();
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		#endregion

		#endregion Interface IFogProfileManager

		#region Private Methods

		#region Event Methods

		/// <summary>
		/// Called when current project has changed.
		/// </summary>
		private void OnCurrentProjectChanged()
		{
			try
			{
				// Order matters: the window is closed and events are dropped while
				// m_currentProject still names the old project, since unsubscribing reads its
				// structure; only then are the project-dependent fields replaced.
				CloseProfileWindow();
				DeactivateAllEvents();

				if(this.m_longSectionManager != null && !this.m_longSectionManager.IsDisposed)
				{
					this.m_longSectionManager.Dispose();
				}

				UpdateProjectDependentObjects();
			}
			catch(Exception)
			{}
		}

		#region subscribe and unsubscribe to Arcobjects and FogApplication events

		/// <summary>
		/// Subscribes to profile and editor events.
		/// </summary>
		private void SubscribeToProfileImportantEvents()
		{
			try
			{
				// Initial init
				if(!m_areLPEventsInitialized && this.LongitudinalProfileDialogImpl != null)
				{
					// AE events
					SubscribeToFogApplicationEvents();

					// FOG Editor events
					SubscribeToEditorEvents();
				}

				m_areLPEventsInitialized = true;
			}
			catch
			{
				m_appContext.ShowErrorMessage(Resources.ERROR_LOAD_DOCKABLE_WINDOW_LP);
			}
		}

		/// <summary>
		/// Unsubscribes to profile and editor events.
		/// </summary>
		private void UnsubscribeFromProfileImportantEvents()
		{
			try
			{
				//Initial init
				if(m_areLPEventsInitialized && this.LongitudinalProfileDialogImpl != null)
				{
					// AE events
					UnsubscribeToFogApplicationEvents();

					// FOG Editor events
					UnsubscribeToEditorEvents();
				}

				this.m_areLPEventsInitialized = false;
			}
			catch
			{
				m_appContext.ShowErrorMessage(Resources.ERROR_LOAD_DOCKABLE_WINDOW_LP);
			}
		}

		#endregion subscribe and unsubscribe to events

		#region sub-event methods

		#region ProfileManager events

		/// <summary>
		/// Shows profile with data in dockable window
		/// </summary>
		private void ShowLongitudinalProfileWithData()
		{
			try
			{
				// The window is docked at the bottom only on first show; a window the user has
				// already moved stays where it is.
				if(!this.DockableWindow.IsVisible())
				{
					this.DockableWindow.Dock(esriDockFlags.esriDockBottom);
					this.DockableWindow.Show(true);
				}

				if(this.LongitudinalProfileDialogImpl != null)
				{
					this.LongitudinalProfileDialogImpl.LoadData(this.m_profileDataset);
					this.LongitudinalProfileDialogImpl.LoadBackData(this.m_profileBackDataset);
					// A newly loaded dataset is always zoomed to full extent, unlike the reload
					// paths below.
					this.LongitudinalProfileDialogImpl.ZoomAll();
					this.OnProfileDatasetReplaced();
				}
			}
			catch(Exception)
			{
				m_appContext.ShowErrorMessage(Resources.ERROR_LOAD_DOCKABLE_WINDOW_LP);
			}
		}

		#region Profile events

		/// <summary>
		/// Subscribes the <see cref="ProfileManager"/> to all FogApplication events.
		/// </summary>
		/// <remarks>Is called when the FogApplication is started.</remarks>
		private void SubscribeToFogApplicationEvents()
		{
			try
			{
				LongitudinalProfileDialogImpl.OnChangeAccept += OnAccept;
				LongitudinalProfileDialogImpl.OnChangeDecline += OnDecline;
				LongitudinalProfileDialogImpl.PhysicalExtentChanged += RaiseOnPhysicalExtentChanged;
				LongitudinalProfileDialogImpl.OnEditPipe += EditPipe;
				LongitudinalProfileDialogImpl.OnEditManhole += EditManhole;
				LongitudinalProfileDialogImpl.OnChangeSurfacePicture += ChangePicture;
				LongitudinalProfileDialogImpl.OnSelectObjects += SelectSectionInMap;

				// logic events
				if(m_currentProject.Structure != null)
				{
					if(m_currentProject.Structure.Simulation != null)
					{
						this.m_currentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged += UpdateLongitudinalProfileCurrentSimulationResults;
						this.m_currentProject.Structure.Simulation.ResultManager.CurrentResultManagerObjectChanged += CurrentResultManagerObjectChanged;
					}

					((IFogObjectGroupFactoryEvents)this.m_currentProject.Structure.ObjectGroupFactory).OnFogObjectsChanged += OnFogObjectsChanged;
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Unsubscribes the <see cref="ProfileManager"/> to all FogApplication events.
		/// </summary>
		private void UnsubscribeToFogApplicationEvents()
		{
			try
			{
				LongitudinalProfileDialogImpl.OnChangeAccept -= OnAccept;
				LongitudinalProfileDialogImpl.OnChangeDecline -= OnDecline;
				LongitudinalProfileDialogImpl.PhysicalExtentChanged -= RaiseOnPhysicalExtentChanged;
				LongitudinalProfileDialogImpl.OnEditPipe -= EditPipe;
				LongitudinalProfileDialogImpl.OnEditManhole -= EditManhole;
				LongitudinalProfileDialogImpl.OnChangeSurfacePicture -= ChangePicture;
				LongitudinalProfileDialogImpl.OnSelectObjects -= SelectSectionInMap;

				// logic events
				if(m_currentProject.Structure != null)
				{
					if(m_currentProject.Structure.Simulation != null)
					{
						m_currentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged -= UpdateLongitudinalProfileCurrentSimulationResults;
						m_currentProject.Structure.Simulation.ResultManager.CurrentResultManagerObjectChanged -= CurrentResultManagerObjectChanged;
					}

					((IFogObjectGroupFactoryEvents)m_currentProject.Structure.ObjectGroupFactory).OnFogObjectsChanged -= OnFogObjectsChanged;
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Reloads the profile when the current shown <code>IResultManagerObject</code> has changed.
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e"></param>
		private void CurrentResultManagerObjectChanged(object sender, EventArgs e)
		{
			if(this.DockableWindow.IsVisible())
			{
				this.ReloadProfileKeepExtent(true);
			}
		}

		#endregion

		#region fog objects events

		/// <summary>
		/// Called when the properties of the fog objects have changed and need to be reloaded.
		/// </summary>
		/// <param name="fogObjects">the objects</param>
		private void OnFogObjectsChanged(List<IFogObject> fogObjects)
		{
			if(this.DockableWindow.IsVisible())
			{
				this.ReloadProfileKeepExtent(false);
			}
		}

		#endregion fog objects events

		#region editor events

		/// <summary>
		/// Subscribes to all editor events that ProfileManager has to handles.
		/// </summary>
		private void SubscribeToEditorEvents()
		{
			try
			{
				var editorEvents = m_fogExtension.Editor.EditorEvents;

				// Each handler delegate is stored so the exact instance can be removed later; a
				// non-null field means it is already attached and is not added again.
				if(m_undoEventHandler == null)
				{
					m_undoEventHandler = OnEditorUndo;
					editorEvents.OnUndo += m_undoEventHandler;
				}

				if(m_redoEventHandler == null)
				{
					m_redoEventHandler = OnEditorRedo;
					editorEvents.OnRedo += m_redoEventHandler;
				}

				if(m_stopEditingEventHandler == null)
				{
					m_stopEditingEventHandler = OnEditorStopEditing;
					editorEvents.OnStopEditing += m_stopEditingEventHandler;
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Unsubscribes from all editor events.
		/// </summary>
		private void UnsubscribeToEditorEvents()
		{
			try
			{
				IFogEditorEvents editorEvents = m_fogExtension.Editor.EditorEvents;

				if(m_undoEventHandler != null)
				{
					editorEvents.OnUndo -= m_undoEventHandler;
				}
				if(m_redoEventHandler != null)
				{
					editorEvents.OnRedo -= m_redoEventHandler;
				}
				if(m_stopEditingEventHandler != null)
				{
					editorEvents.OnStopEditing -= m_stopEditingEventHandler;
				}

				// Cleared after removal so the next subscribe attaches fresh handlers.
				m_undoEventHandler = null;
				m_redoEventHandler = null;
				m_stopEditingEventHandler = null;
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Called when the user hit the 'redo' button in ModelBuilder.
		/// Raises the redo event for <see cref="ILongitudinalProfileControl"/>.
		/// </summary>
		private void OnEditorRedo()
		{
			if(this.DockableWindow.IsVisible())
			{
				this.ReloadProfileKeepExtent(false);
			}
		}

		/// <summary>
		/// Called when an editing session is ended.
		/// </summary>
		/// <param name="saved"> indicates if the edits have been saved</param>
		private void OnEditorStopEditing(bool saved)
		{
			if(this.DockableWindow.IsVisible())
			{
				this.ReloadProfileKeepExtent(false);
			}
		}

		/// <summary>
		/// Called when the user hit the 'undo' button in ModelBuilder.
		/// Raises the undo event for <see cref="ILongitudinalProfileControl"/>.
		/// </summary>
		private void OnEditorUndo()
		{
			if(this.DockableWindow.IsVisible())
			{
				this.ReloadProfileKeepExtent(false);
			}
		}

		#endregion editor events

		#region longitudinal profile control events

		/// <summary>
		/// Notifies the profile manager that the profile accept button was pressed.
		/// </summary>
		/// <param name="commandNames">the commandnames</param>
		private void OnAccept(string commandNames)
		{
			// The operation is created outside the try so the catch can always abort it, including
			// when the conversion or StopEditing throws after StartEditing.
			var origTransaction = FogWorkspaceEditingOperation.Create(this.m_currentProject.Structure.Workspace);
			try
			{
				// Accepting writes to the workspace only while it is already in an edit state;
				// otherwise nothing is written and the user only sees an error.
				if(this.m_appContext.IsWorkspaceInEditState(m_currentProject.Structure.Workspace))
				{
					// starts edit session
					origTransaction.StartEditing();

					// updates pipes and manholes
					m_profileConverter.ConvertFromProfile(this.LongitudinalProfileDialogImpl.ProfileDataset);

					// stops edit session
					origTransaction.StopEditing(commandNames);

					// updates vertical ordinates and levels
					m_profileConverter.UpdateCurrentProfileValues(this.LongitudinalProfileDialogImpl.ProfileDataset, false);
				}
				else
				{
					m_appContext.ShowErrorMessage(Resources.ERROR_ON_ACCEPT);
				}
			}
			catch(Exception ex)
			{
				origTransaction.AbortEditing();
				this.ShowExceptionOnScreen(ex);
			}
		}

		/// <summary>
		/// Raised when the decline button is clicked
		/// </summary>
		/// <param name="commandNames"></param>
		private void OnDecline(string commandNames)
		{ }

		/// <summary>
		/// Raised when request to edit a pipe is clicked
		/// </summary>
		/// <param name="id">the id</param>
		private void EditPipe(string id)
		{
			var factory = m_currentProject.Structure.ObjectGroupFactory;
			// Looks the pipe up by id in the pipe group and opens its top object's dialog without
			// blocking the profile window.
			factory.GetTopObject(factory.GetGroup(StructureConstants.Pipes.ELEMENT_NAME).GetObject(id)).ShowNotModalInfoDialog();
		}

		/// <summary>
		/// Raised when request to edit a manholw is clicked
		/// </summary>
		/// <param name="id">the id</param>
		private void EditManhole(string id)
		{
			var factory = m_currentProject.Structure.ObjectGroupFactory;
			factory.GetTopObject(factory.GetGroup(StructureConstants.Manholes.ELEMENT_NAME).GetObject(id)).ShowNotModalInfoDialog();
		}

		/// <summary>
		/// Changes the picture.
		/// </summary>
		private void ChangePicture()
		{
			// Only simple mirror elements are refreshed on a picture change; other element types
			// are left alone.
			if(this.m_profilePrintLayoutManager.FindProfileElementInLayout() is ISimpleMirrorProfileGraphicElement)
			{
				this.m_profilePrintLayoutManager.RefreshProfileElementInLayout();
			}
		}

		/// <summary>
		/// Marks the selection in the map and profile (bidirectional event handling)
		/// </summary>
		/// <param name="sectionObject"></param>
		private void SelectSectionInMap(IFOGLongitudinalSectionContent sectionObject)
		{
			try
			{
				m_profileConverter.SetSelectionInMapBySectionObject(sectionObject);
			}
			catch(Exception ex)
			{
				ShowExceptionOnScreen(ex);
			}
		}

		/// <summary>
		/// Updates the current simulation results in the profile, if a profile is shown.
		/// </summary>
		/// <param name="currentTimeStep">the time step</param>
		private void UpdateLongitudinalProfileCurrentSimulationResults(long currentTimeStep)
		{
			try
			{
				// Fires on every time step, so it only redraws and raises DatasetModified with
				// keepExtent true; the extent and curves are not rebuilt.
				if(m_currentProject != null && m_currentProject.Structure.Simulation.ResultManager.SimulationResultExists)
				{
					ILongitudinalProfileDataset longDataset = this.LongitudinalProfileDialogImpl.ProfileDataset;
					
					this.m_profileConverter.UpdateCurrentResultsInProfileDataset(longDataset);
					longDataset.UpdateAllProfileElements();

					this.LongitudinalProfileDialogImpl.DrawContent();
					this.OnProfileDatasetModified(true);
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		#endregion COP events

		#endregion ProfileManager events

		#endregion sub-event methods

		#endregion Event Methods

		#region ORIGINAL PROFILE MANAGER METHODS

		/// <summary>
		/// Loads the specified longitudinal section (<see cref="IFogLongitudinalSection" />) into the
		/// longitudinal section manager form or shows it as a dockable window.
		/// </summary>
		/// <param name="loadMapSelectionAsNewSection">If <see langword="true"/> the current selected sections (ugpipes, ugmanholes) are added as <see cref="IFogLongitudinalSection"/> to the longitudinalSectionManager; otherwise <see langword="false"/>.</param>
		private void LoadLongitudinalSectionManager(bool loadMapSelectionAsNewSection)
		{
			if(m_currentProject != null)
			{
				InitProfileConverter();

				IFOGLongitudinalSection currentLongitudinalSection = null;
				try
				{
					currentLongitudinalSection = this.LoadLongitudinalSections(loadMapSelectionAsNewSection);
				}
				catch(Exception ex)
				{
					ShowExceptionOnScreen(ex);
				}

				ShowLongitudinalSectionManager(currentLongitudinalSection);
			}
		}

		/// <summary>
		/// Gets the profile by map selection and return a valid profile dataset.
		/// </summary>
		/// <returns>
		/// valid profile dataset
		/// </returns>
		private ILongitudinalProfileDataset GetProfileDatasetForMapSelection()
		{
			return m_profileConverter.ConvertMapSelectionToProfile();
		}

		/// <summary>
		/// Gets a profile dataset by the specified longitudinal section.
		/// </summary>
		/// <param name="longSection">curren longitudinal section</param>
		/// <returns>ILongitudinalProfileDataset if netElementList has elements.<br />null if netElementList has no elements.</returns>
		/// <exception cref="ProfileDatasetConstructionException">Is throws when no profile can be created.</exception>
		private ILongitudinalProfileDataset GetProfileDatasetForLongitudinalSection(IFOGLongitudinalSection longSection)
		{
			ILongitudinalProfileDataset profileDataset = null;

			try
			{
				profileDataset = m_profileConverter.GetProfileBySectionObject(longSection.SectionContent);
				// If the converter throws, the error is shown and a default dataset is returned,
				// so a failed conversion still gives the window something to draw.
				profileDataset.LongitudinalSection = longSection;
				profileDataset.StartPosition = longSection.Start;
				profileDataset.ShowReferenceHeight = longSection.ShowReferenceHeight;
				profileDataset.ReferenceHeight = longSection.ReferenceHeight;
			}
			catch(Exception ex)
			{
				ShowExceptionOnScreen(ex);
			}

			if(profileDataset == null)
			{
				profileDataset = ProfileDatasetConstructor.CreateDefaultProfileDataset();
			}

			return profileDataset;
		}

		private ILongitudinalProfileDataset GetBackgroundProfileDatasetForLongitudinalSection(IFOGLongitudinalSection longSection)
		{
			ILongitudinalProfileDataset profile = null;

			try
			{
				IFOGLongitudinalSectionCollection sections = this.m_currentProject.Structure.LongitudinalSections;
				IFOGLongitudinalSection backgroundSection = sections[longSection.BackgroundSectionID];

				// A background needs at least two manholes and one pipe; anything smaller leaves
				// the background null.
				if((backgroundSection != null) && (backgroundSection.SectionContent.Manholes.Count > 1) && (backgroundSection.SectionContent.Pipes.Count > 0))
				{
					profile = m_profileConverter.GetProfileBySectionObject(backgroundSection.SectionContent);
					CollectTerrainLevelForProfile(profile);
					// The background uses its own start position, so it can be shifted against the
					// main section.
					profile.StartPosition = longSection.BackgroundStart;
				}
			}
			catch(Exception ex)
			{
				ShowExceptionOnScreen(ex);
			}

			return profile;
		}

		/// <summary>
		/// Shows the exception on screen as warning or error depending on type and attribute.
		/// </summary>
		/// <param name="ex">The <see cref="Exception" />.</param>
		private void ShowExceptionOnScreen(Exception ex)
		{
			// Construction errors marked ShowWithoutDetails appear as a warning; all other
			// exceptions are shown as an error with full details.
			if(ex is Management.ProfileDatasetConstructionException)
			{
				var profileException = (Management.ProfileDatasetConstructionException)ex;
				if(profileException.ShowWithoutDetails)
				{
					m_appContext.ShowWarningMessage(profileException.AsWarningReport());
				}
				else
				{
					m_appContext.ShowErrorMessage(profileException.AsErrorReport());
				}
			}
			else
			{
				m_appContext.ShowErrorMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Initializes the <see cref="ProfileConverter"/>.
		/// </summary>
		private void InitProfileConverter()
		{
			if(this.m_currentProject != null)
			{
				this.m_profileConverter.CurrentProject = this.m_currentProject;
			}
		}

		/// <summary>
		/// Collects the terrain level for profile.
		/// </summary>
		/// <param name="profileDataset">The profile dataset.</param>
		private void CollectTerrainLevelForProfile(ILongitudinalProfileDataset profileDataset)
		{
			// get rasterlayer
			if(m_currentProject != null)
			{
				try
				{
					IRasterLayer raster = m_currentProject.Structure.RasterLayer;

					if(raster != null)
					{
						Management.GridProfile gridProfil = new Management.GridProfile();

						// save path since path is changed when input's spatial reference is changed
						IPath pathInput = profileDataset.LongitudinalPath;

						// This spatial reference determines the spatial reference of the profile path and the start and end location parameter.
						gridProfil.CurrentProjectSpatialReference = this.m_currentProject.Structure.CalculationSpatialReference;
						// This spatial reference is used for accessing the raster layer.
						var mapSpatialReference = this.Document.FocusMap.SpatialReference;
						gridProfil.MapSpatialReference = mapSpatialReference;

						// restore LongitudinalPath, since the spatial reference change messes up the path
						profileDataset.LongitudinalPath = pathInput;

						// hand the raster layer to the gridprofile
						gridProfil.RasterLayer = raster;

						// get the profile
						IList<IPoint2D> terrainLevel = gridProfil.GetProfileByGrid(profileDataset);

						// GroundLevel is cleared first, so calling this twice on the same dataset
						// replaces the terrain line instead of appending a second copy.
						profileDataset.GroundLevel.Clear();

						foreach(IPoint2D pt in terrainLevel)
						{
							// Only samples with a real height are kept: NaN and values below
							// -10,000,000 are dropped, so a point outside the raster leaves a gap
							// in the ground line instead of a huge downward spike.
							if(!double.IsNaN(pt.Y) && (pt.Y >= -10000000.0))
							{
								profileDataset.GroundLevel.Add(pt);
							}
						}
					}
				}
				catch(Exception ex)
				{
					ShowExceptionOnScreen(ex);
				}
			}
		}

		/// <summary>
		/// Called when profile settings have changed.
		/// </summary>
		/// <param name="args">The settings.</param>
		private void OnProfileSettingsChanges(OnProfileSettingsChangedArgs args)
		{
			if(this.DockableWindow.IsVisible() && this.LongitudinalProfileDialogImpl != null)
			{
				if(args.IsLayoutSynchronizationOptionsChanged)
				{
					this.m_profilePrintLayoutManager.UpdateSynchronizationSettings();
				}

				// A zoom change takes the full-extent reload; a basic change reloads with rebuilt
				// curves but keeps the user's current zoom.
				if(args.AreBasicOptionsChanged && !args.IsZoomOptionsChanged)
				{
					this.ReloadProfileKeepExtent(true);
				}
				else if(args.IsZoomOptionsChanged)
				{
					this.ReloadProfileZoomFullExtent();
				}

				if(args.IsLayoutZoomOptionsChanged)
				{
					this.m_profilePrintLayoutManager.RefreshProfileElementInLayout();
				}
			}
		}

		/// <summary>
		/// Updates the network information without changing the extend. <seealso cref="ReloadProfileKeepExtent"/>.
		/// </summary>
		public void ReloadProfileNetworkValues()
		{
			this.ReloadProfileKeepExtent(false);
		}

		/// <summary>
		/// Reloads the profile keeping the current extent, updating the profile data and the settings.
		/// </summary>
		private void ReloadProfileKeepExtent(bool reinitializeCurves)
		{
			// The extents are captured before the settings are reapplied and restored afterwards,
			// because reapplying resets the view.
			IDomain2dCollection currentExtents = this.LongitudinalProfileDialogImpl.CurrentExtents;
			ILongitudinalProfileDataset profileDataset = this.LongitudinalProfileDialogImpl.ProfileDataset;

			this.m_profileConverter.UpdateCurrentProfileValues(profileDataset, reinitializeCurves);
			this.m_profileDataset = profileDataset;

			this.LongitudinalProfileDialogImpl.OnProfileSettingsChanges();

			this.LongitudinalProfileDialogImpl.CurrentExtents = currentExtents;
			this.LongitudinalProfileDialogImpl.ResizeContent();

			this.OnProfileDatasetModified(true);
		}

		/// <summary>
		/// Reloads the profile ans zoom to full extent and updates the profile data and the settings.
		/// </summary>
		private void ReloadProfileZoomFullExtent()
		{
			ILongitudinalProfileDataset profileDataset = this.LongitudinalProfileDialogImpl.ProfileDataset;

			this.m_profileConverter.UpdateCurrentProfileValues(profileDataset, true);
			this.m_profileDataset = profileDataset;

			this.LongitudinalProfileDialogImpl.OnProfileSettingsChanges();
			this.LongitudinalProfileDialogImpl.ResizeContent();
			this.LongitudinalProfileDialogImpl.ZoomAll();

			// Reports keepExtent false because this reload has just zoomed to full extent.
			this.OnProfileDatasetModified(false);
		}

		/// <summary>
		/// Loads the longitudinal sections.
		/// </summary>
		/// <param name="loadMapSelectionAsNewSection">if set to <see langword="true"/> [load current map selection as a section].</param>
		/// <returns>
		/// current longitudinal section
		/// </returns>
		private IFOGLongitudinalSection LoadLongitudinalSections(bool loadMapSelectionAsNewSection)
		{
			this.m_currentProject.Structure.LongitudinalSections.Load();

			IFOGLongitudinalSection currentLongitudinalSection = null;

			if(loadMapSelectionAsNewSection)
			{
				IFOGLongitudinalSectionContent newSectionObject = m_profileConverter.GetSectionObjectBySelection();
				// The map selection is added to the project's stored sections, so every call with
				// true creates a new section entry.
				currentLongitudinalSection = this.m_currentProject.Structure.LongitudinalSections.Add(newSectionObject);
			}

			return currentLongitudinalSection;
		}

		/// <summary>
		/// Displays the longitudinal section manager (non modal dialog).
		/// </summary>
		/// <param name="currentLongitudinalSection">The current longitudinal section.</param>
		private void ShowLongitudinalSectionManager(IFOGLongitudinalSection currentLongitudinalSection)
		{
			// A disposed manager form cannot be shown again, so a new one is created; a living one
			// is reused and only re-initialised.
			if(m_longSectionManager == null || m_longSectionManager.IsDisposed)
			{
				m_longSectionManager = new LongitudinalSectionManager();
			}

			m_longSectionManager.Sections = this.m_currentProject.Structure.LongitudinalSections;
			m_longSectionManager.ProfileConverter = this.m_profileConverter;
			m_longSectionManager.Initialize(currentLongitudinalSection);
			m_longSectionManager.SetHelpFactory(m_fogExtension.HelpFactory);

			// Active / Modal handling:
			// Show active/inactive depending on beeing Loaded or not Loaded
			if(m_longSectionManager.Visible)
			{
				// Already active
				m_longSectionManager.Activate();
			}
			else
			{
				// Not already visible
				m_longSectionManager.Load += ((s, e) => m_longSectionManager.OnLoadCurrentSection += LoadSectionToLongitudinalProfile);

				m_longSectionManager.FormClosed += ((s, e) =>
					{
						m_longSectionManager.OnLoadCurrentSection -= LoadSectionToLongitudinalProfile;
						// Activating the main window here is what triggers the profile to be
						// rendered into the layout.
						m_appContext.ActivateApplicationWindow(); // Forces rendering profiles into layout
					});

				m_longSectionManager.Show(m_appContext.ApplicationWnd);
			}
		}

		#endregion

		#region DIALOG PROFILE MANAGER METHODS

		/// <summary>
		/// Gets the map associated with the ArcMap.
		/// A valid result can only be given when an <code>IApplication </code>is set.
		/// </summary>
		/// <value>The document.</value>
		internal IMxDocument Document
		{
			get
			{
				if(m_appContext == null)
				{
					return null;
				}
				return m_appContext.MxDocument;
			}
		}

		#endregion

		#endregion Private Methods

		#region events

		/// <summary>
		/// Occurs when a whole profileDataset was changed.
		/// </summary>
		public event OnProfileDatasetReplaced DatasetReplaced;

		/// <summary>
		/// Occurs when its profileDataset was modified.
		/// </summary>
		public event OnProfileDatasetModified DatasetModified;

		/// <summary>
		/// Occurs when its physical extent was changed.
		/// </summary>
		public event OnPhysicalExtentChanged PhysicalExtentChanged;

		/// <summary>
		/// Raises the profile dataset modified event.
		/// </summary>
		/// <param name="keepExtent"><code>true</code> if the extent should be kept; otherwise <code>false</code>.</param>
		private void OnProfileDatasetModified(bool keepExtent)
		{
			if(this.DatasetModified != null)
			{
				this.DatasetModified(keepExtent);
			}
			this.RefreshIfNecessary();
		}

		/// <summary>
		/// Raises the profile dataset replaced event.
		/// </summary>
		private void OnProfileDatasetReplaced()
		{
			if(this.DatasetReplaced != null)
			{
				this.DatasetReplaced();
			}
			this.RefreshIfNecessary();
		}

		/// <summary>
		/// Raises the normal transformation changed event.
		/// </summary>
		private void RaiseOnPhysicalExtentChanged(IDomain2dCollection currentPhysicalDomains)
		{
			if(this.PhysicalExtentChanged != null)
			{
				this.PhysicalExtentChanged(currentPhysicalDomains);
			}
			this.RefreshIfNecessary();
		}

		/// <summary>
		/// Refreshes the view if it necessary, e.g. when some element requests a refresh.
		/// </summary>
		private void RefreshIfNecessary()
		{
			// A refresh request is held until the next dataset or extent event, so several
			// requests lead to one layout refresh; the flag is cleared after refreshing.
			if(this.m_elementRequestedRefresh)
			{
				this.m_profilePrintLayoutManager.RefreshProfileElementInLayout();
				this.m_elementRequestedRefresh = false;
			}
		}

		#endregion events

		#region IFogProfileManagerImpl Members

		/// <summary>
		/// The currently drawn <code>ILongitudinalProfileDataset</code> if a manager is active, otherwise <code>null</code>.
		/// </summary>
		public ILongitudinalProfileDataset ProfileDataset
		{
			get
			{
				if(this.LongitudinalProfileDialogImpl == null)
				{
					return null;
				}
				return this.LongitudinalProfileDialogImpl.ProfileDataset;
			}
		}

		/// <summary>
		/// The currently drawn background <code>ILongitudinalProfileDataset</code> if a manager is active, otherwise <code>null</code>.
		/// </summary>
		public ILongitudinalProfileDataset BackgroundProfileDataset
		{
			get
			{
				if(this.LongitudinalProfileDialogImpl == null)
				{
					return null;
				}
				return this.LongitudinalProfileDialogImpl.ProfileBackgroundDataset;
			}
		}

		/// <summary>
		/// The <code>ILongitudinalProfileDataset</code> settings.
		/// </summary>
		public ILongitudalProfileControlSetting Settings
		{
			get
			{
				if(this.LongitudinalProfileDialogImpl == null)
				{
					return null;
				}
				return this.LongitudinalProfileDialogImpl.Settings.ControlSettings;
			}
		}

		/// <summary>
		/// The current physical domains of the longitudinal profile presentation.
		/// </summary>
		public IDomain2dCollection CurrentPhysicalDomains
		{
			get
			{
				if(this.LongitudinalProfileDialogImpl == null)
				{
					return null;
				}
				return this.LongitudinalProfileDialogImpl.CurrentExtents;
			}
		}

		/// <summary>
		/// Gets the current longitudinal profile dialog impl.
		/// </summary>
		/// <value>The long profile dialog impl.</value>
		private LongitudalProfileDialog LongitudinalProfileDialogImpl { get; set; }

		/// <summary>
		/// Gets the longitudinal profile dockable window.
		/// </summary>
		private IDockableWindow DockableWindow
		{
			get
			{
				if(this.m_dockableWindow == null)
				{
					// Resolved once and cached; the lookup needs m_fogExtension and m_appContext,
					// so touching DockableWindow before Initialize has run will fail rather than
					// return null.
					this.m_dockableWindow = ((IDockableWindows)m_fogExtension.FogApplication.ExtensionEnvironment).GetDockableWindow<ILongitudinalProfileDataset>(this.m_appContext.Application);
				}
				return this.m_dockableWindow;
			}
		}
		private IDockableWindow m_dockableWindow;

		/// <summary>
		/// Requests the refresh.
		/// </summary>
		public void RequestRefresh()
		{
			this.m_elementRequestedRefresh = true;
		}

		#endregion
	}
}
