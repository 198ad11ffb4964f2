/*
 * Shows a tree of parameter sets and, beside it, the editing control of the selected set, swapping
 * that control into a placeholder panel as the selection changes. The owner fills ParameterSets
 * and Extension and may set SelectedElementName and SelectedItemId before showing. OnLoad attaches
 * to the project, builds the tree and applies that selection, and OnActivated applies it again
 * when an open window is reactivated. Each set node carries a VisualizableParameterSet in its Tag,
 * while category nodes carry none. Closing with OK or pressing Apply saves all sets; any other
 * close aborts their pending edits.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;
using FOG.Project.GUI;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.SpecificObjects.Parameters
{
    /// <summary>
    /// Generic dialog to visually represent parameter sets and their controls.
    /// </summary>
    public class FogMultipleParameterSetsDialog : StandardApplicationDialog
    {
        /// <summary>
        /// Wired to the Cancel button in the constructor, bound to the project repository in
        /// AttachToProject, and disposed in OnFormClosed.
        /// </summary>
        private readonly CancelOnProjectChangedMediator m_cancelOnProjectChangeMediator =
            new CancelOnProjectChangedMediator();

        /// <summary>
        /// Holds the OK and Apply buttons; AttachToProject subscribes it to editor events and sets
        /// their initial enabled state from whether the project's workspace is in edit state.
        /// </summary>
        private readonly EditModeOnlyControlsMediator m_editModeOnlyButtonMediator =
            new EditModeOnlyControlsMediator();

        /// <summary>
        /// Given the window and placeholder once; each time a different editing control is shown,
        /// its Placetaker is set and the window is resized to fit before the control is added.
        /// </summary>
        private readonly FogResizeWindowToFitControlStrategy m_resizeStrategy;

        private IContainer components;
        private Button btnHelp;
        private TreeView trvSettings;
        private Panel pnlPlaceHolder;
        private Label lblBevel;
        private Button btnOK;
        private Button btnCancel;
        private Button btnApply;

        public FogMultipleParameterSetsDialog()
        {
            InitializeComponent();
            // Swapping happens on BeforeSelect, so it runs both for user clicks and for the
            // programmatic selection in SelectElementNode.
            trvSettings.BeforeSelect += OnTreeItemBeforeSelect;
            // No help topic is set until a set whose control provides one is shown.
            DialogHelpCode = FogHelpCodes.None;

            m_cancelOnProjectChangeMediator.CancelButton = btnCancel;
            m_editModeOnlyButtonMediator.AddButton(btnOK);
            m_editModeOnlyButtonMediator.AddButton(btnApply);

            m_resizeStrategy = new FogResizeWindowToFitControlStrategy
                                   {
                                       Window = this, 
                                       Placeholder = pnlPlaceHolder
                                   };
        }

        /// <summary>
        /// Read in OnLoad to build the tree; Save or Abort is called on it when the dialog applies
        /// or closes.
        /// </summary>
        public IFogParameterSets ParameterSets { get; set; }

        /// <summary>
        /// Supplies the project repository, editor events and application used in AttachToProject,
        /// and is passed to each node's VisualizableParameterSet.
        /// </summary>
        public IFogExtension Extension { get; set; }

        /// <summary>
        /// Created in AttachToProject, so the handlers that report errors through it depend on
        /// OnLoad having reached that call.
        /// </summary>
        private FOG.Common.ApplicationContext Context { get; set; }

        /// <summary>
        /// Gets or sets the name of the selected element.
        /// </summary>
        /// <value>
        /// The name of the selected element.
        /// </value>
        public string SelectedElementName { get; set; }

        /// <summary>
        /// Gets or sets the selected item id.
        /// </summary>
        /// <value>
        /// The selected item id.
        /// </value>
        public string SelectedItemId { get; set; }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);

                // Runs first because it creates Context, which later error paths and OnFormClosed
                // use.
                AttachToProject(Extension);

                // BeginUpdate suspends repainting while every node is added.
                trvSettings.BeginUpdate();
                PopulateTreeView();
                trvSettings.EndUpdate();

                trvSettings.ExpandAll();

                // Must follow population, because the requested selection is looked up among the
                // tree's nodes.
                UpdateSelection();
            }
            catch (Exception ex)
            {
                // A failure while loading is shown in a message box, and the dialog stays open
                // with whatever had been built.
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Activated"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnActivated(EventArgs e)
        {
            // FogParameterSetManager updates SelectedElementName and SelectedItemId on an already
            // open window before activating it, so a second request reaches the tree through this
            // call.
            UpdateSelection();
        }

        private void UpdateSelection()
        {
            // The item id is applied only when an element name is given. If that name matches no
            // node, the id goes to the control already shown for the currently selected node.
            if (!string.IsNullOrEmpty(SelectedElementName))
            {
                SelectElementNode(SelectedElementName);

                if (!string.IsNullOrEmpty(SelectedItemId))
                {
                    SelectItemInCurrentNode(SelectedItemId);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.FormClosed"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.FormClosedEventArgs"></see> that contains the event data.</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                // The shown set's controls are disconnected before the save or abort below.
                VisualizableParameterSet currentParameterSet = GetCurrentParameterSet();
                if (currentParameterSet != null)
                {
                    currentParameterSet.DisconnectControls();
                }

                // Only OK saves on close. Cancel and the close box discard unsaved edits in the sets
                // by calling Abort.
                if (DialogResult == DialogResult.OK)
                {
                    ApplyChanges();
                }
                else
                {
                    AbortChanges();
                }

                base.OnFormClosed(e);

                // The mediators are released only here, after the form has closed.
                m_cancelOnProjectChangeMediator.Dispose();
                m_editModeOnlyButtonMediator.Dispose();

                if (!Modal)
                {
                    // except when closed by the OK button, the 
                    // parent window doesn't get the focus back, so to
                    // avoid confusion explicitly target it
                    Context.ActivateApplicationWindow();
                }
            }
            catch (Exception ex)
            {
                // Errors during close are reported through Context, the application helper created
                // in AttachToProject.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        /// <summary>
        /// The mediators are bound to the repository and editor events first. Context is then
        /// created and used to set the OK and Apply enabled state from the current project's
        /// workspace.
        /// </summary>
        private void AttachToProject(IFogExtension extension)
        {
            m_cancelOnProjectChangeMediator.Initialialize(extension.ProjectRepository);

            m_editModeOnlyButtonMediator.Initialize(extension.Editor.EditorEvents);

            Context = new FOG.Common.ApplicationContext(extension.Application);
            m_editModeOnlyButtonMediator.SetEnabledState(Context.IsWorkspaceInEditState((extension.ProjectRepository.CurrentProject.Structure.Workspace)));
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        /// <filterpriority>2</filterpriority>
        protected override void Dispose(bool disposing)
        {
            // Only the designer component container is disposed here; the base class handles the
            // rest.
            if (!IsDisposed)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
            }

            base.Dispose(disposing);
        }

        private void SelectItemInCurrentNode(string itemId)
        {
            // Both a selected node and a shown control are required; a category node leaves the
            // panel empty, so nothing happens for it.
            if (trvSettings.SelectedNode == null || !pnlPlaceHolder.HasChildren)
            {
                return;
            }

            // UpdateParameterSetControl clears the panel before adding, so it holds at most one
            // child, the set's IFogParameterControl, which is cast back here.
            var control = (IFogParameterControl) (pnlPlaceHolder.Controls[0]);

            control.SelectItemById(itemId);
        }

        private void SelectElementNode(string elementName)
        {
            TreeNode node = GetElementNode(trvSettings.Nodes, elementName);
            if (node != null)
            {
                // Setting SelectedNode raises BeforeSelect, which already swaps the control in;
                // the explicit call below then finds that control shown and returns early.
                trvSettings.SelectedNode = node;
                UpdateParameterSetControl(node.Tag as VisualizableParameterSet);
            }
        }

        private TreeNode GetElementNode(TreeNodeCollection nodeContainer, string elementName)
        {
            // Depth-first search in tree order. A node without a VisualizableParameterSet is a
            // category, and its children are searched. The first set whose ElementName matches
            // wins, and null is returned if none matches.
            foreach (TreeNode node in nodeContainer)
            {
                var set = node.Tag as VisualizableParameterSet;

                if (set == null)
                {
                    var elementNode = GetElementNode(node.Nodes, elementName);
                    if (elementNode != null)
                    {
                        return elementNode;
                    }
                    continue;
                }

                if (set.ParameterSet.ElementName == elementName)
                {
                    return node;
                }
            }
            return null;
        }


        private void OnTreeItemBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // A category node has no set in its Tag, which gives null and clears the panel.
                var visualizableParameterSet = e.Node.Tag as VisualizableParameterSet;
                UpdateParameterSetControl(visualizableParameterSet);
            }
            catch (Exception exception)
            {
                Context.ShowErrorMessage(exception.ToString());
            }
        }

        private void UpdateParameterSetControl(VisualizableParameterSet visualizableParameterSet)
        {
            // Null means a category node was chosen, so the panel is emptied and laid out again.
            if (visualizableParameterSet == null)
            {
                pnlPlaceHolder.SuspendLayout();
                pnlPlaceHolder.Controls.Clear();
                pnlPlaceHolder.ResumeLayout(false);
                pnlPlaceHolder.PerformLayout();
                return;
            }

            // Runs each time a set is displayed, including a redisplay of the control already
            // shown.
            visualizableParameterSet.InitializeControlIfRequired();

            Control control = visualizableParameterSet.Control.AsControl();
            if (control == null)
            {
                throw new InvalidOperationException("Representation control for parameters must exist");
            }

            // The help code follows the shown control: one implementing
            // IFogParameterControlHelpCode supplies it, and any other resets it to None.
            var controlHelp = visualizableParameterSet.Control as IFogParameterControlHelpCode;
            if (controlHelp != null)
            {
                DialogHelpCode = controlHelp.HelpCode;
            }
            else 
            {
                DialogHelpCode = FogHelpCodes.None;
            }

            // If this same control is already in the panel, as after SelectElementNode's
            // BeforeSelect swap, the resize, re-add and OnActivated below are skipped.
            if (pnlPlaceHolder.HasChildren)
            {
                var activeControl = pnlPlaceHolder.Controls[0];
                var comparer = Equals(activeControl, control);
                if (comparer)
                {
                    return;
                }
            }
            pnlPlaceHolder.SuspendLayout();
            pnlPlaceHolder.Controls.Clear();

            // Ensures the window is large enough to hold the new UI
            m_resizeStrategy.Placetaker = control;
            // The resize happens after the old control is removed and before the new one is added.
            m_resizeStrategy.ResizeToFitControl();

            control.Dock = DockStyle.Fill;
            pnlPlaceHolder.Controls.Add(control);
            // With BoundsSpecified.Location, only the position is set to the panel's origin; the
            // width and height arguments are not applied.
            control.SetBounds(0, 0, control.Width, control.Height, BoundsSpecified.Location);
            // Layout resumes without an immediate pass; PerformLayout then lays out the panel once
            // with the new control in place.
            pnlPlaceHolder.ResumeLayout(false);
            pnlPlaceHolder.PerformLayout();

            // The control is notified only after it is in the panel and laid out.
            visualizableParameterSet.Control.OnActivated();
        }

        private void PopulateTreeView()
        {
            if (ParameterSets == null)
            {
                return;
            }
            // Nodes follow the enumeration order of ParameterSets. A set with a Category goes
            // under a shared root-level category node, and one without goes at the root.
            foreach (IFogParameterSet set in ParameterSets)
            {
                TreeNodeCollection categoryNodes;

                if (!string.IsNullOrEmpty(set.Category))
                {
                    var categoryNode = GetOrCreateCategoryNode(set.Category);
                    categoryNodes = categoryNode.Nodes;
                }
                else
                {
                    categoryNodes = trvSettings.Nodes;
                }
                var node = categoryNodes.Add(set.DisplayName);
                // Every set's control is created here, not when the set is first selected. The Tag
                // links the node to the set, its control and the extension.
                node.Tag = new VisualizableParameterSet {ParameterSet = set, Control = set.CreateControl(), Extension = Extension};
            }
        }

        /// <summary>
        /// The key and the text are both the category name, so two sets with Category "A" land
        /// under one node "A". Only root nodes are searched, so categories are never nested.
        /// </summary>
        private TreeNode GetOrCreateCategoryNode(string categoryName)
        {
            TreeNodeCollection nodes = trvSettings.Nodes;
            if (nodes.ContainsKey(categoryName))
            {
                return nodes[categoryName];
            }
            return nodes.Add(categoryName, categoryName);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modeless form does not close it, so Close is called;
            // OnFormClosed then sees OK and saves.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // OnFormClosed sees Cancel and aborts the sets' pending edits.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Saves without closing, so the dialog stays open for further edits.
            ApplyChanges();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void ApplyChanges()
        {
            try
            {
                // A wait cursor shows during the save. A failure is shown in a message box and not
                // rethrown, so closing still proceeds.
                using (new WaitCursorHelper().Start())
                {
                    ParameterSets.Save();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void AbortChanges()
        {
            try
            {
                using (new WaitCursorHelper().Start())
                {
                    ParameterSets.Abort();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.KeyDown"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.KeyEventArgs"></see> containing the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys are handled only for a modeless window and only if nothing earlier handled
            // them. Escape and Return go through PerformClick, so the Cancel and OK click handlers
            // run as for a mouse click.
            if (e.Handled || Modal)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                btnCancel.PerformClick();
                e.Handled = true;
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                btnOK.PerformClick();
                e.Handled = true;
                return;
            }
        }

        private VisualizableParameterSet GetCurrentParameterSet()
        {
            // Null when no node is selected or the selected node is a category.
            TreeNode selectedNode = trvSettings.SelectedNode;
            if (selectedNode == null)
            {
                return null;
            }
            return selectedNode.Tag as VisualizableParameterSet;
        }

        /// <summary>
        /// Positions, sizes and texts come from the form's resources; AcceptButton and CancelButton
        /// are bound to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FogMultipleParameterSetsDialog));
            btnHelp = new Button();
            trvSettings = new TreeView();
            pnlPlaceHolder = new Panel();
            lblBevel = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            btnApply = new Button();
            SuspendLayout();
            // 
            // btnHelp
            // 
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.CausesValidation = false;
            btnHelp.Name = "btnHelp";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += btnHelp_Click;
            // 
            // trvSettings
            // 
            resources.ApplyResources(trvSettings, "trvSettings");
            trvSettings.HideSelection = false;
            trvSettings.Name = "trvSettings";
            // 
            // pnlPlaceHolder
            // 
            resources.ApplyResources(pnlPlaceHolder, "pnlPlaceHolder");
            pnlPlaceHolder.Name = "pnlPlaceHolder";
            // 
            // lblBevel
            // 
            resources.ApplyResources(lblBevel, "lblBevel");
            lblBevel.BorderStyle = BorderStyle.Fixed3D;
            lblBevel.Name = "lblBevel";
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.CausesValidation = false;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnApply
            // 
            resources.ApplyResources(btnApply, "btnApply");
            btnApply.Name = "btnApply";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += btnApply_Click;
            // 
            // FogMultipleParameterSetsDialog
            // 
            AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Inherit;
            CancelButton = btnCancel;
            Controls.Add(btnApply);
            Controls.Add(btnHelp);
            Controls.Add(trvSettings);
            Controls.Add(pnlPlaceHolder);
            Controls.Add(lblBevel);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Name = "FogMultipleParameterSetsDialog";
            SizeGripStyle = SizeGripStyle.Show;
            ResumeLayout(false);
        }
    }
}
