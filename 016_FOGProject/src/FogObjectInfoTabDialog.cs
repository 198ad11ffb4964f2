/*
 * Shows a dialog for viewing and editing a FOG object. When the object's group needs tabs, the
 * dialog also shows the objects of related groups, one tab per group; otherwise it shows a single
 * control. The constructor loads the visualizable domain from the origin object and wires two
 * mediators: one enables OK and Apply only while the project workspace is being edited, the other
 * closes the dialog when the project changes. FillForm then builds the layout and the resize
 * strategy. ChangedTab is the shared refresh point, run on load, on tab switch, on control add or
 * remove, and after store or reset. OK and Apply validate first and then store inside a workspace
 * edit operation. Escape resets and closes, and closing releases the mediators and the FOG
 * objects.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects;
using System.Linq;
using FOG.Project.Objects.Object;
using Microsoft.Win32.SafeHandles;
using FOG.Common.Properties;
using FOG.Project.GUI;
using ESRI.ArcGIS.Framework;

namespace FOG.Project
{
   internal class FogObjectInfoTabDialog : StandardApplicationDialog, IFogMultiobjectDialog
	{
		/// <summary>
		/// Holds the origin objects, their dependent objects and the controls created for them.
		/// RebuildTabs clears it and loads it again.
		/// </summary>
		private readonly FogObjectVisualizableDomain m_visualizableDomain = new FogObjectVisualizableDomain();
		/// <summary>
		/// Created only by PrepareTabBasedLayout, so it stays null in the single-control layout;
		/// CanAddObject and ChangedTab check for that.
		/// </summary>
		private TabControl m_tabTypeStructures;
		private readonly IFogExtension m_extension;
		private readonly IFogObject m_originObject;
		private readonly ApplicationContext m_appContext;
		/// <summary>
		/// Taken once from the origin's group. SelectStartTab uses it to pick the opening tab, and
		/// the empty-dialog diagnostic reports it.
		/// </summary>
		private readonly string m_startGroupName;
		/// <summary>
		/// Null until FillForm calls InitializeInfoResizeStrategy, so any tab selected before then
		/// is not resized.
		/// </summary>
		private FogObjectInfoResizeToFitStrategy m_resizeStartegy;
		private readonly EditModeOnlyControlsMediator m_editModeMediator;
		private readonly CloseOnProjectChangedMediator m_closeOnProjectChangedMediator;
		#region Constructor

		/// <summary>
		/// Designer path; any failure is shown as a message instead of being thrown, so the form
		/// can still open half-built.
		/// </summary>
		public FogObjectInfoTabDialog()
		{
			try
			{
				InitializeComponent();
			}
			catch (Exception exception)
			{
			    CommonUtils.ShowErrorMessage(null, exception.Message);
			}
		}

		/// <summary>
		/// The domain must be filled before FillForm, because FillForm reads MainOriginObject and
		/// the involved groups from it; an exception at any step leaves the remaining steps undone.
		/// </summary>
		public FogObjectInfoTabDialog(IFogExtension extension, IFogObject originObject)
			: this()
		{
			try
			{
				m_extension = extension;
				m_originObject = originObject;
				m_appContext = new ApplicationContext(m_extension.Application);
				var startGroupName = m_originObject.Group.GroupName;
				m_startGroupName = startGroupName;

				InitializeVisualizableDomain(m_originObject);

				m_editModeMediator = new EditModeOnlyControlsMediator();
				m_editModeMediator.AddControl(bttOK);
				m_editModeMediator.AddControl(bttApply);
				m_editModeMediator.Initialize(m_extension.Editor.EditorEvents);
				// Sets the starting state from the current edit session; after that, the mediator
				// follows editor events.
				m_editModeMediator.SetEnabledState(IsProjectWorkspaceInEditingState);

				m_closeOnProjectChangedMediator = new CloseOnProjectChangedMediator { Dialog = this };
				m_closeOnProjectChangedMediator.Initialialize(m_extension.ProjectRepository);

				FillForm();

				if (StartPosition == FormStartPosition.Manual)
				{
					MoveWindowToPosition();
				}
			}
			catch (Exception exception)
			{
				CommonUtils.ShowErrorMessage(null, exception.Message);
			}
		}

		/// <summary>
		/// The tab control is rebuilt from scratch by FillForm, so the selected group's name is
		/// saved first and the tab is found again by name. The flag is read from the main origin
		/// captured before Clear, and the domain is reloaded from the constructor's origin object.
		/// </summary>
		private void RebuildTabs()
		{
			var originObject = m_visualizableDomain.MainOriginObject;
			string tabToSelectGroupName = null;
			if (originObject.Group.NeedTabs)
			{
				tabToSelectGroupName = ((IFogObjectGroup)m_tabTypeStructures.SelectedTab.Tag).GroupName;
			}
			m_visualizableDomain.Clear();
			pnObjects.Controls.Clear();
			InitializeVisualizableDomain(m_originObject);
			FillForm();
			if (originObject.Group.NeedTabs)
			{
				SelectObjectGroupTab(tabToSelectGroupName);
			}
		}

		/// <summary>
		/// True when the current project's structure workspace is in an edit session; it is checked
		/// again on each button click and not cached.
		/// </summary>
		private bool IsProjectWorkspaceInEditingState
		{
			get { return m_appContext.IsWorkspaceInEditState(m_extension.ProjectRepository.CurrentProject.Structure.Workspace); }
		}
		#endregion
		#region Public methods

		public bool IsOriginObject(IFogObject fogObject)
		{
			return m_visualizableDomain.IsOriginObject(fogObject);
		}

		#endregion
		#region Private methods

		/// <summary>
		/// The dialog is placed against the application window. The vertical position is always
		/// centred; the horizontal position is centred only when no project is loaded or the
		/// project is not a transportation project, otherwise the dialog is aligned to the window's
		/// left edge. Example: window at Left -8, Top -8, 1936x1056 on a screen whose working area
		/// starts at 0,0, dialog 400x300: top and left become 0, y = 0 + (1056-300)/2 = 378, and x
		/// = (1936-400)/2 = 768 when centred.
		/// </summary>
		private void MoveWindowToPosition()
		{
            var iWindowsPosition = m_extension.Application as IWindowPosition;
			if (iWindowsPosition != null)
			{
				var formsScreen = Screen.FromPoint(new Point(iWindowsPosition.Left, iWindowsPosition.Top));
				var visibleScreenBounds = formsScreen.WorkingArea;
				var top = iWindowsPosition.Top < 0 ? visibleScreenBounds.Top : iWindowsPosition.Top;
				var left = iWindowsPosition.Left < 0 ? visibleScreenBounds.Left : iWindowsPosition.Left;
				var x = left;
				var y = top + (iWindowsPosition.Height - Height) / 2;

				if ((m_extension.ProjectRepository.CurrentProject == null) 
					|| (m_extension.ProjectRepository.CurrentProject.ProjectType != ProjectTypes.TransportationProject))
				{
					x = left + (iWindowsPosition.Width - Width) / 2;
				}

				//window should not overflow screen!
				if (y < visibleScreenBounds.Top)
				{
					y = visibleScreenBounds.Top;
				}

				if (x < visibleScreenBounds.Left)
				{
					x = visibleScreenBounds.Left;
				}

				Location = new Point(x, y);
			}
		}

		private void ShowEditSessionMessage()
		{
			CommonUtils.ShowMessage(
				this, Resources.MESSAGE_OBJECT_INFO_TAB, Resources.MESSAGE_OBJECT_INFO_TAB_TITLE,
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// The title is set only when the domain has a single origin. On the tab path, a failure
		/// while adding controls is reported, and the partly filled tab control is still added so
		/// the dialog opens.
		/// </summary>
		private void FillForm()
		{
			var originObject = m_visualizableDomain.MainOriginObject;
			if (m_visualizableDomain.IsSingleOrigin)
			{
				Text = originObject.Group.FormTitle;
			}

			if (originObject.Group.NeedTabs)
			{
				PrepareTabBasedLayout(originObject);
				try
				{
					AddControlsToTabs(originObject);
				}
				catch (Exception ex)
				{
					m_appContext.ShowErrorMessage(ex.ToString());
				}
				pnObjects.Controls.Add(m_tabTypeStructures);

				// The strategy is created after the controls are added, so the resize inside
				// SelectStartTab sees the final content.
				InitializeInfoResizeStrategy();
				SelectStartTab();
				ValidateTabContentAndReportIfFailure();
			}
			else
			{
				FillWithSingleControl();
				InitializeInfoResizeStrategy();
			}

			// Runs last, after every tab and control exists.
			m_visualizableDomain.AddParentsIfNotIncludedBefore();
		}

		private void InitializeInfoResizeStrategy()
		{
			// The minimum client width is the button widths plus a 24 px margin on each side; for
			// example, five 75 px buttons give 24+375+24 = 423.
			m_resizeStartegy = new FogObjectInfoResizeToFitStrategy
			                   	{
			                   		TabContainer = m_tabTypeStructures,
			                   		Window = this,
			                   		MinClientWidth = 24 + bttNew.Width + bttOK.Width + bttApply.Width + bttCancel.Width + btnHelp.Width + 24
			                   	};
		}

		private void InitializeVisualizableDomain(IFogObject originObject)
		{
			m_visualizableDomain.AddOrigin(originObject);

			var mainOriginObject = m_visualizableDomain.MainOriginObject;
			// Dependencies are loaded only for tabbed groups; otherwise only the origin itself
			// gets a control.
			if (mainOriginObject.Group.NeedTabs)
			{
				m_visualizableDomain.InitializeWithDependecies();
			}
			else
			{
				m_visualizableDomain.InitializeForOriginOnly();
			}
		}

		/// <summary>
		/// The form is resized by the gap between the panel's client area and the control. For
		/// example, a 500x400 panel and a 300x250 control shrink the form by 200 in width and 150
		/// in height. New objects cannot be added in this layout, so New is hidden.
		/// </summary>
		private void FillWithSingleControl()
		{
			var control = m_visualizableDomain.OriginObjects[0].CreateAndStoreNewControl();
			var controlSize = control.Size;
			Width = Width - (pnObjects.ClientSize.Width - controlSize.Width);
			Height = Height - (pnObjects.ClientSize.Height - controlSize.Height);
			pnObjects.Controls.Add(control);
			if (control is IFogObjectControl)
				DialogHelpCode = ((IFogObjectControl) control).ControlHelpCode;

			bttNew.Visible = false;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
		}

		/// <summary>
		/// Every tab built by PrepareTabBasedLayout holds one FlowLayoutPanel at index 0. The
		/// visible object controls in all of them are counted, and when the total is zero,
		/// diagnostic details are collected and shown instead of leaving an empty dialog
		/// unexplained.
		/// </summary>
		private void ValidateTabContentAndReportIfFailure()
		{
			var totalCount = 0;
			foreach (TabPage tabPage in m_tabTypeStructures.TabPages)
			{
				var objectsPanel = (FlowLayoutPanel)tabPage.Controls[0];
				totalCount = totalCount + objectsPanel.Controls.Count;
			}
			if (totalCount == 0)
			{
				var message = string.Format("No controls in the dialog. Current status: \n Total objects: {0} \n Start group name: {1}", m_visualizableDomain.Count, m_startGroupName);
				var fogObject = m_visualizableDomain.MainOriginObject;
				if (fogObject != null)
				{
					var selfReferentialObjects = fogObject.GetAssociatedObjects(fogObject.Group.GroupName);
					var isSelfAssociated = selfReferentialObjects.Count > 0;
					message = message + Environment.NewLine + string.Format(" Self-associated:{0}", isSelfAssociated);

					// Tries to create a control for the main origin so the message can report
					// whether that works.
					var control = fogObject.CreateAndStoreNewControl();
					var canCreate = control != null;
					message = message + Environment.NewLine + string.Format(" Can create new control:{0}", canCreate);
				}
				m_appContext.ShowErrorMessage(message);
			}
		}

		/// <summary>
		/// Looks for the tab whose group has the start group's name. If none matches, the tab
		/// control's default selection stays.
		/// </summary>
		private void SelectStartTab()
		{
			foreach (TabPage tabPage in m_tabTypeStructures.TabPages)
			{
				var objectGroup = (IFogObjectGroup)tabPage.Tag;
				if ((objectGroup != null) && (objectGroup.GroupName == m_startGroupName))
				{
					m_tabTypeStructures.SelectedTab = tabPage;
					if (m_resizeStartegy != null)
					{
						m_resizeStartegy.ResizeToFitControlsOnCurrentTab();
					}
					break;
				}
			}
		}

		/// <summary>
		/// Same matching as SelectStartTab, using a name the caller passes in; a null name matches
		/// no tab.
		/// </summary>
		private void SelectObjectGroupTab(string groupName)
		{
			foreach (TabPage tabPage in m_tabTypeStructures.TabPages)
			{
				var objectGroup = (IFogObjectGroup)tabPage.Tag;
				if ((objectGroup != null) && (objectGroup.GroupName == groupName))
				{
					m_tabTypeStructures.SelectedTab = tabPage;
					if (m_resizeStartegy != null)
					{
						m_resizeStartegy.ResizeToFitControlsOnCurrentTab();
					}
					break;
				}
			}
		}

		/// <summary>
		/// Uses the same filter as PrepareTabBasedLayout, so each group that passes should have its
		/// own tab. If no tab is found for such a group, the method returns at once and later
		/// groups get no controls. Only objects without a control get one, and the help code comes
		/// from the control of the style-giving object.
		/// </summary>
		private void AddControlsToTabs(IFogObject styleGivingObject)
		{
			var involvedGroups = m_visualizableDomain.GetObjectGroupsInvolved();
			foreach (var involvedGroup in involvedGroups)
			{
				if (ObjectGroupNeedsSeparateTab(involvedGroup, styleGivingObject))
				{
					var tabPage = m_tabTypeStructures.TabPages.Cast<TabPage>().FirstOrDefault(page =>
						involvedGroup.GroupName == ((IFogObjectGroup)page.Tag).GroupName);
					if (tabPage == null)
					{
						return;
					}
					var objectsPanel = (FlowLayoutPanel)tabPage.Controls[0];
					objectsPanel.Controls.Clear(); //we need here to clear first, because here we have dublets 
					foreach (var fogObject in m_visualizableDomain.GetInvolvedObjectsForGroup(involvedGroup))
					{
						if (!m_visualizableDomain.IsControlInstantiatedForObject(fogObject))
						{
							var control = m_visualizableDomain.InstantiateControlForObject(fogObject);
							if (control != null)
							{
								objectsPanel.Controls.Add(control);
								if ((fogObject == styleGivingObject) && (control is IFogObjectControl))
								{
									DialogHelpCode = ((IFogObjectControl)control).ControlHelpCode;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// A group linked to the style object's group as a SingleObject association never gets a
		/// tab. Any other group gets a tab only if it needs tabs and is not part of its parent.
		/// Example: a group with NeedTabs true and IsPartOfParent false gets a tab unless that
		/// SingleObject rule applies.
		/// </summary>
		private bool ObjectGroupNeedsSeparateTab(IFogObjectGroup objectGroup, IFogObject styleGivingObject)
		{
			if (styleGivingObject.Group.AssociatedGroupDescriptions.ContainsKey(objectGroup.GroupName))
			{
				if (styleGivingObject.Group.AssociatedGroupDescriptions[objectGroup.GroupName].AssociatedType ==
				    fogGroupAssociationType.SingleObject)
				{
					return false;
				}
			}
			return objectGroup.NeedTabs && !objectGroup.IsPartOfParent;
		}

		/// <summary>
		/// Each tab's Tag and its single FlowLayoutPanel's Tag are set to the group object, and
		/// other methods cast Tag back to IFogObjectGroup. The panel's add and remove events route
		/// into ChangedTab, so the New button follows the panel contents.
		/// </summary>
		private void PrepareTabBasedLayout(IFogObject styleGivingObject)
		{
			m_tabTypeStructures = new TabControl
			                      	{
			                      		Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
			                      		Location = new Point(0, 0),
			                      		Name = "m_tabTypeStructures",
			                      		Size = new System.Drawing.Size(pnObjects.ClientSize.Width, pnObjects.ClientSize.Height),
			                      		Multiline = false
			                      	};
			m_tabTypeStructures.SelectedIndexChanged += OnSelectedIndexChanged;

			var involvedGroups = m_visualizableDomain.GetObjectGroupsInvolved();
			foreach (var objectGroup in involvedGroups)
			{
				if (ObjectGroupNeedsSeparateTab(objectGroup, styleGivingObject))
				{
					var tabPage = new TabPage
						              {
						              	Tag = objectGroup,
						              	Text = objectGroup.TabTitle,
						              	UseVisualStyleBackColor = true
						              };

					var flowLayoutPnObjects = new FlowLayoutPanel
						                          {
						                          	Tag = objectGroup,
						                          	Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
						                          	Location = new Point(5, 5),
						                          	Size = new System.Drawing.Size(tabPage.ClientSize.Width - 5, tabPage.ClientSize.Height - 5),
						                          	AutoScroll = true
						                          };
					flowLayoutPnObjects.ControlAdded += OnControlAdded;
					flowLayoutPnObjects.ControlRemoved += OnControlRemoved;

					tabPage.Controls.Add(flowLayoutPnObjects);
					m_tabTypeStructures.Controls.Add(tabPage);
				}
			}
		}

		/// <summary>
		/// Decides whether New may add an object to the selected tab's group. Only visible controls
		/// count. A part-of-parent group allows at most one. MaxCountObjects of -1 means no limit.
		/// Otherwise adding is allowed while visible controls are below the maximum; for example, a
		/// maximum of 3 with 2 visible gives true and with 3 visible gives false.
		/// </summary>
		private bool CanAddObject()
		{
			bool canAdd = false;
			if (m_tabTypeStructures == null) return false;
			if (!m_visualizableDomain.IsSingleOrigin) return false;
			var originObject = m_visualizableDomain.MainOriginObject;
			if (string.IsNullOrEmpty(originObject.ID)) return false;
			if (m_tabTypeStructures.SelectedIndex < 0) return false;
			var selectedTab = m_tabTypeStructures.SelectedTab;
			var currentObjectGroup = selectedTab.Tag as IFogObjectGroup;
			if (currentObjectGroup == null || selectedTab.Controls.Count == 0) return false;
			var controlPanel = (FlowLayoutPanel)selectedTab.Controls[0];
			int currentObjectControls = 0;
			foreach (Control control in controlPanel.Controls)
			{
				if (control.Visible) currentObjectControls++;
			}

			if (currentObjectGroup.IsPartOfParent && currentObjectControls > 0) return false;
			if (!currentObjectGroup.CanSimpleCreate) return false;

			IFogObjectGroup parentObjectGroup =
				currentObjectGroup.GroupFactory.GetGroup(currentObjectGroup.ParentGroupName);
			int dependentObjects = CalculateDependentObjects(currentObjectGroup);
			// A parent group with a positive ExtraObjectCount caps the sibling objects for this
			// origin; for example, a count of 2 with 2 dependents already found blocks adding.
			if (parentObjectGroup != null
			    && parentObjectGroup.ExtraObjectCount > 0
			    && parentObjectGroup.ExtraObjectCount <= dependentObjects)
			{
				return false;
			}

			if (currentObjectGroup.MaxCountObjects == -1) return true; //infinite objects
			if (currentObjectGroup.MaxCountObjects > currentObjectControls) return true;
			return canAdd;
		}

		/// <summary>
		/// Counts the other tabs (never the selected one) whose group shares the current group's
		/// parent and is not part of that parent. A tab counts when its group already holds an
		/// object for the origin's ID with status visible or hidden. Returns 0 when the parent
		/// group is not found.
		/// </summary>
		private int CalculateDependentObjects(IFogObjectGroup currentObjectGroup)
		{
			TabPage selectedTabToAdd = m_tabTypeStructures.SelectedTab;
			var originObject = m_visualizableDomain.MainOriginObject;
			IFogObjectGroup parentObjectGroup =
				currentObjectGroup.GroupFactory.GetGroup(currentObjectGroup.ParentGroupName);
			int dependentObjects = 0;
			if (parentObjectGroup == null) return dependentObjects;

			foreach (var tabPage in from TabPage tabPage in m_tabTypeStructures.TabPages
			                        where tabPage != selectedTabToAdd
			                        select tabPage)
			{
			    var objectGroup = tabPage.Tag as IFogObjectGroup;
			    if (objectGroup == null
			        || objectGroup.ParentGroupName != parentObjectGroup.GroupName
			        || objectGroup.IsPartOfParent) continue;

			    //check whether dependet object need to be incremented
			    var objectExists = objectGroup.FindObjectAmongAlreadyRequested(originObject.ID);
			    if (objectExists == null) continue;

			    if (objectExists.Status == FogObjectStatus.fogVisible
			        || objectExists.Status == FogObjectStatus.fogHidden)
			    {
			        dependentObjects++;
			    }
			}

			return dependentObjects;
		}

		/// <summary>
		/// The result types are combined with bitwise OR, starting from NoChanges, so a single
		/// error or warning marks the whole set. With no results, the method returns true without
		/// asking.
		/// </summary>
		private bool ValidateObject(bool beforeExit)
		{
			var validationResults = m_visualizableDomain.ValidateAllObjects();

			var wrapUpValidationResult = validationResults.Aggregate(FogObjectValidationResultTypes.NoChanges,
																	(validationResultType, validationResult) =>
																	validationResultType | validationResult.ValidationResultType);
			if (validationResults.Count != 0)
			{
				using (var detailedWarningForm = new DetailedWarningForm())
				{
					detailedWarningForm.ValidationResults = validationResults;
					// On errors before exit, Yes discards all changes through ResetInfo and lets
					// the caller continue. Otherwise only an OK button is offered, and because it
					// never returns Yes the result is false.
					if ((wrapUpValidationResult & FogObjectValidationResultTypes.Error) == FogObjectValidationResultTypes.Error)
					{
						if (beforeExit)
						{
							detailedWarningForm.Message = Resources.ERROR_QUESTION_FOGOBJECT_VALIDATION;
							detailedWarningForm.Buttons = MessageBoxButtons.YesNo;
						}
						else
						{
							detailedWarningForm.Message = Resources.ERROR_FOG_OBJECT_VALIDATION;
							detailedWarningForm.Buttons = MessageBoxButtons.OK;
						}
						if (detailedWarningForm.ShowDialog(this) == DialogResult.Yes)
						{
							ResetInfo();
							return true;
						}
						return false;
					}
					// On warnings, Yes repairs them and No continues without repairing. Cancel,
					// offered only before exit, stops the save.
					if ((wrapUpValidationResult & FogObjectValidationResultTypes.Warning) == FogObjectValidationResultTypes.Warning)
					{
						detailedWarningForm.Message = Resources.WARNINGS_QUESTION_FOGOBJECT_VALIDATION;
						detailedWarningForm.Buttons = beforeExit ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo;
						var dialogResult = detailedWarningForm.ShowDialog(this);
						if (dialogResult == DialogResult.Cancel)
						{
							return false;
						}
						if (dialogResult == DialogResult.Yes)
						{
							//Repair existing warnings
							m_visualizableDomain.RepairAllWarnings();
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The store, the tab refresh and the undo label form a single edit operation. Any
		/// exception aborts it and is rethrown, which skips the change event and the map refresh.
		/// The change event is fired on the group factory of the first changed object but carries
		/// the whole list.
		/// </summary>
		private void StoreInfo()
		{
			var workspaceOperation = FogWorkspaceEditingOperation.Create(m_extension.ProjectRepository.CurrentProject.Structure.Workspace);
			try
			{
				workspaceOperation.StartEditing();
				var changedObjects = m_visualizableDomain.StoreAllObjectsAndReturnChanged();
				ChangedTab();
				workspaceOperation.StopEditing(Resources.UNDO_REDO_OBJECT_INFO_TAB);
				if (changedObjects.Count > 0)
				{
					((IFogObjectGroupFactoryEvents)changedObjects[0].Group.GroupFactory).FireOnFogObjectsChanged(changedObjects);
				}
			}
			catch (Exception)
			{
				workspaceOperation.AbortEditing();
				throw;
			}
			m_appContext.DefaultMapContext.Refresh();
		}

		/// <summary>
		/// Like StoreInfo, but it resets all objects and fires no change event and no map refresh.
		/// </summary>
		private void ResetInfo()
		{
			var workspaceOperation = FogWorkspaceEditingOperation.Create(m_extension.ProjectRepository.CurrentProject.Structure.Workspace);
			try
			{
				workspaceOperation.StartEditing();
				m_visualizableDomain.ResetAllObjects();
				ChangedTab();
				workspaceOperation.StopEditing(Resources.UNDO_REDO_OBJECT_INFO_TAB);
			}
			catch (Exception)
			{
				workspaceOperation.AbortEditing();
				throw;
			}
		}

		/// <summary>
		/// Does nothing in the single-control layout. It returns early unless the selected tab
		/// holds exactly its one flow panel. New is shown when the tab's group can be created
		/// simply, or when the tab has no group, and is enabled through CanAddObject.
		/// </summary>
		private void ChangedTab()
		{
			if (m_tabTypeStructures != null)
			{
				if (m_tabTypeStructures.SelectedIndex >= 0)
				{
					var tabPage = m_tabTypeStructures.SelectedTab;
					if (tabPage.Controls.Count != 1)
					{
						return;
					}
					var group = tabPage.Tag as IFogObjectGroup;
					bttNew.Visible = group == null || group.CanSimpleCreate;
					bttNew.Enabled = CanAddObject();
					// Controls are added to the tabs before the resize strategy is made (FillForm).
					if (m_resizeStartegy != null)
					{
						m_resizeStartegy.ResizeToFitControlsOnCurrentTab();
					}
				}
				else
				{
					bttNew.Enabled = false;
				}
			}
		}
		#endregion

		#region Events

		protected override void OnLoad(EventArgs e)
		{
			// The base runs first, then the New button is set for the tab selected at start.
			base.OnLoad(e);
			try
			{
				ChangedTab();
			}
			catch (Exception ex)
			{
				m_appContext.ShowErrorMessage("On load problem: " + ex.Message);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
            // A hidden map-selection tool is left active only while the dialog is open, so it is
            // cleared here.
            if (m_appContext.CurrentTool != null &&
                m_appContext.CurrentTool.Command != null &&
                m_appContext.CurrentTool.Command is IHiddenMapSelectionTool)
            {
                m_appContext.CurrentTool = null;
            }
			m_visualizableDomain.DeleteAllOrphanControls();
			m_appContext.ActivateApplicationWindow();
			try
			{
				// Releases every FOG object held by the project's group factory, not only those
				// shown in this dialog.
				m_extension.ProjectRepository.CurrentProject.Structure.ObjectGroupFactory.DisposeAllFogObjects();
			}
			catch
			{
				//ignored: if we are here then trying to free resources while closing project
				//that lead to an exception
			}

			// Disposing the mediators stops them listening to editor and project events once the
			// dialog is gone.
			if (m_closeOnProjectChangedMediator != null)
			{
				m_closeOnProjectChangedMediator.Dispose();
			}

			if (m_editModeMediator != null)
			{
				m_editModeMediator.Dispose();
			}

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Escape undoes pending changes through ResetInfo before closing; if the reset throws, the
		/// dialog stays open. Enter acts as OK unless the innermost focused control is a combo box,
		/// which leaves Enter to the combo box.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				ResetInfo();
				Close();
			}
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				var finalActiveControl = FindFinalActiveControl();
				var comboBox = finalActiveControl as ComboBox;
				if ((comboBox == null) && (bttOK.Enabled))
				{
					bttOK.Select();
					bttOK.Focus();
					bttOK.PerformClick();
				}
			}
		}

		/// <summary>
		/// Follows ActiveControl down through nested container controls; for example, form, then
		/// user control, then combo box returns the combo box.
		/// </summary>
		private Control FindFinalActiveControl()
		{
			var result = ActiveControl;
			while ((result is IContainerControl) && (((IContainerControl)result).ActiveControl != null))
			{
				result = ((IContainerControl)result).ActiveControl;
			}
			return result;
		}

		/// <summary>
		/// Watching VisibleChanged lets the New button react when an object's control is hidden or
		/// shown, since CanAddObject counts only visible controls.
		/// </summary>
		void OnControlAdded(object sender, ControlEventArgs e)
		{
			try
			{
				e.Control.VisibleChanged += OnObjectControlVisibilityChanged;
				ChangedTab();
			}
			catch (Exception ex)
			{
				m_appContext.ShowErrorMessage("On control added: " + ex.Message);
			}
		}

		void OnObjectControlVisibilityChanged(object sender, EventArgs e)
		{
			bttNew.Enabled = CanAddObject();
		}

		/// <summary>
		/// The handler is removed again so the form stops receiving events from a control it no
		/// longer holds.
		/// </summary>
		void OnControlRemoved(object sender, ControlEventArgs e)
		{
			e.Control.VisibleChanged -= OnObjectControlVisibilityChanged;
			ChangedTab();
		}

		void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			ChangedTab();
		}

		/// <summary>
		/// bttOK carries DialogResult.OK from the designer. Setting None here keeps a modal dialog
		/// from closing when no edit session is active.
		/// </summary>
		private void bttOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (m_appContext.IsWorkspaceInEditState(m_extension.ProjectRepository.CurrentProject.Structure.Workspace))
				{
					if (ValidateObject(true))
					{
						StoreInfo();
						Close();
					}
				}
				else
				{
					ShowEditSessionMessage();
					DialogResult = DialogResult.None;
				}
			}
			catch (FogObjectRowDoesNotExistException ex)
			{
				CommonUtils.ShowErrorMessage(this, Resources.ERROR_CANT_STORE_OBJECT + ": " + ex.Message);
			}
			catch (FogApplyRowsException applyException)
			{
				CommonUtils.ShowErrorMessage(this, applyException.Message);
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}

		/// <summary>
		/// After storing, the tabs are rebuilt so the controls show the stored state, and the
		/// current tab stays selected.
		/// </summary>
		private void bttApply_Click(object sender, EventArgs e)
		{
			try
			{
				if (m_appContext.IsWorkspaceInEditState(m_extension.ProjectRepository.CurrentProject.Structure.Workspace))
				{
					if (ValidateObject(false))
					{
						StoreInfo();
						RebuildTabs();
					}
				}
				else
				{
					ShowEditSessionMessage();
				}
			}
			catch (FogObjectRowDoesNotExistException ex)
			{
				CommonUtils.ShowErrorMessage(this, Resources.ERROR_CANT_STORE_OBJECT + ": " + ex.Message);
			}
			catch (FogApplyRowsException applyException)
			{
				CommonUtils.ShowErrorMessage(this, applyException.Message);
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}

		/// <summary>
		/// Unlike Escape, this closes without calling ResetInfo.
		/// </summary>
		private void bttCancel_Click(object sender, EventArgs e)
		{
			try
			{
				Close();
			}
			catch (Exception exception)
			{
				CommonUtils.ShowErrorMessage(this, exception.ToString());
			}
		}

		/// <summary>
		/// Nothing happens without an edit session, a selected group tab and a single origin.
		/// </summary>
		private void bttNew_Click(object sender, EventArgs e)
		{
			try
			{
				if (!m_appContext.IsWorkspaceInEditState(m_extension.ProjectRepository.CurrentProject.Structure.Workspace))
				{
					ShowEditSessionMessage();
					return;
				}
				if (m_tabTypeStructures.SelectedIndex < 0) return;
				var tabPage = m_tabTypeStructures.SelectedTab;
				if (tabPage.Tag == null)
				{
					return;
				}
				var objectGroup = (IFogObjectGroup)tabPage.Tag;
				if (!m_visualizableDomain.IsSingleOrigin) return;
				AddNewStructure(objectGroup);
			}
			catch (Exception exception)
			{
				CommonUtils.ShowErrorMessage(this, exception.ToString());
			}
		}

		/// <summary>
		/// Returns quietly when the domain creates no object or the group has no tab. Otherwise it
		/// scrolls to the last control in the group's panel and refreshes the New button.
		/// </summary>
		public void AddNewStructure(IFogObjectGroup objectGroup)
		{
			var newObject = m_visualizableDomain.AddNewDependentObject(objectGroup);
			if (newObject == null)
			{
				return;
			}
			var parentPanel = GetControlsPanelForGroup(objectGroup);
			if (parentPanel == null) return;
			if (parentPanel.Controls.Count > 0)
			{
				var control = parentPanel.Controls[parentPanel.Controls.Count - 1]; //most bottom control
				parentPanel.ScrollControlIntoView(control);
			}
			ChangedTab();
		}

		/// <summary>
		/// Matches the group by reference, unlike tab selection, which matches by group name.
		/// Returns null when no tab carries this group.
		/// </summary>
		private FlowLayoutPanel GetControlsPanelForGroup(IFogObjectGroup objectGroup)
		{
			TabPage parentTabPage = null;
			foreach (TabPage tabPage in m_tabTypeStructures.TabPages)
			{
				if (objectGroup == tabPage.Tag as IFogObjectGroup)
				{
					parentTabPage = tabPage;
					break;
				}
			}
			if (parentTabPage == null)
			{
				return null;
			}
			return (FlowLayoutPanel)parentTabPage.Controls[0];
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		#endregion

		#region Windows Form Designer generated

	    private IContainer components;

        private Panel pnObjects;
		private Button bttOK;
		private Button bttApply;
		private Button bttCancel;
		private Button bttNew;
		private Button btnHelp;

		/// <summary>
		/// Text, sizes and positions come from the form's resources through ApplyResources; the
		/// code sets only names, dialog results and click handlers. Cancel does not cause
		/// validation.
		/// </summary>
		private void InitializeComponent()
		{
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FogObjectInfoTabDialog));
            this.pnObjects = new System.Windows.Forms.Panel();
            this.bttOK = new System.Windows.Forms.Button();
            this.bttApply = new System.Windows.Forms.Button();
            this.bttCancel = new System.Windows.Forms.Button();
            this.bttNew = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pnObjects
            // 
            resources.ApplyResources(this.pnObjects, "pnObjects");
            this.pnObjects.Name = "pnObjects";
            // 
            // bttOK
            // 
            resources.ApplyResources(this.bttOK, "bttOK");
            this.bttOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bttOK.Name = "bttOK";
            this.bttOK.UseVisualStyleBackColor = true;
            this.bttOK.Click += new System.EventHandler(this.bttOK_Click);
            // 
            // bttApply
            // 
            resources.ApplyResources(this.bttApply, "bttApply");
            this.bttApply.Name = "bttApply";
            this.bttApply.UseVisualStyleBackColor = true;
            this.bttApply.Click += new System.EventHandler(this.bttApply_Click);
            // 
            // bttCancel
            // 
            resources.ApplyResources(this.bttCancel, "bttCancel");
            this.bttCancel.CausesValidation = false;
            this.bttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttCancel.Name = "bttCancel";
            this.bttCancel.UseVisualStyleBackColor = true;
            this.bttCancel.Click += new System.EventHandler(this.bttCancel_Click);
            // 
            // bttNew
            // 
            resources.ApplyResources(this.bttNew, "bttNew");
            this.bttNew.Name = "bttNew";
            this.bttNew.UseVisualStyleBackColor = true;
            this.bttNew.Click += new System.EventHandler(this.bttNew_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // FogObjectInfoTabDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.bttNew);
            this.Controls.Add(this.pnObjects);
            this.Controls.Add(this.bttOK);
            this.Controls.Add(this.bttApply);
            this.Controls.Add(this.bttCancel);
            this.Name = "FogObjectInfoTabDialog";
            this.ResumeLayout(false);

        }

		#endregion
	}
}
