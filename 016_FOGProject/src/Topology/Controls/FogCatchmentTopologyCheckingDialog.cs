#region Namespaces

using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.SystemUI;

using FOG.Common;
using FOG.Interfaces;

#endregion

namespace FOG.Project.Topology.Controls {
    /// <summary>
    /// A dialog box to query for the topology rule checking parameters.
    /// </summary>
    /// <remarks>
    /// The use of private class members within function objects without
    /// using methods generates false positives for the "useless code"
    /// warning "Private field '<fieldname>' is assigned but its value is never used"
    /// hence the suppression of this particular error.
    /// </remarks>
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
        Justification = "False positive: uses private members within function objects.")]
    public partial class FogCatchmentTopologyCheckingDialog : StandardApplicationDialog {
        /// <summary>
        /// The <see cref="ICalveNia"/> project for which topology rules
        /// are to be checked.
        /// </summary>
        /// <remarks>
        /// All parameter queries are performed on the owning project's
        /// <see cref="IFogTopology"/> object.
        /// </remarks>
        readonly ICalveNia m_project;

        /// <summary>
        /// Initializes a new instance of the <see cref="FogCatchmentTopologyCheckingDialog"/> class.
        /// </summary>
        public FogCatchmentTopologyCheckingDialog() {
            // The sorter is installed before any items exist, so items added later follow the
            // current sort column and order.
            this.InitializeComponent();
            //  instantiate and set a ListViewColumnSorter as the ItemSorter.
            this.ltvRules.ListViewItemSorter = new ListViewColumnSorter();
            //  set the help code.
            this.DialogHelpCode = FogHelpCodes.TopologyCheckingDialog;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FogCatchmentTopologyCheckingDialog"/> class.
        /// </summary>
        /// <param name="project">
        /// The <see cref="ICalveNia"/> project object for which topology rules
        /// are to be checked.
        /// </param>
        public FogCatchmentTopologyCheckingDialog(ICalveNia project)
            : this() {

            // The project must be non-null before the form loads, because OnLoad reads its
            // topology. The parameterless constructor leaves it unset.
            this.m_project = project;
        }

        /// <summary>
        /// Gets a value indicating if the user wants to use the current
        /// map extent or have the complete project processed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the user wants to use the current map extent;
        /// <c>false</c> otherwise.
        /// </value>
        public bool UseCurrentExtent {
            get {
                // The designer starts this box checked, so the current map extent is the default.
                return this.chbUseCurrentExtent.Checked;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            //  initialize the rule view.
            this.InitializeRuleView();
            //  update the display state of the controls.
            this.UpdateControls();
        }

        /// <summary>
        /// Closes the dialog box with a <see cref="DialogResult.Cancel"/> value.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e) {
            // Setting DialogResult before Close lets the caller see Cancel in ShowDialog's return
            // value.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Closes the dialog box with a <see cref="DialogResult.OK"/> value.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnStart_Click(object sender, EventArgs e) {
            // The caller reads OK as the signal to start checking, using UseCurrentExtent and each
            // rule's Active flag.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Shows this dialog's HTML help file.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnHelp_Click(object sender, EventArgs e) {
            // show this dialog's help file.
            this.ShowHelp();
        }

        /// <summary>
        /// Initializes the rule view.
        /// </summary>
        private void InitializeRuleView() {
            // Only valid rule types that own at least one rule become groups, so a type with no
            // rules gets no header at all. Groups come out ordered by type name and the rules
            // inside each group by rule name.
            var ruleItemList =
                from ruleDesc in this.m_project.Structure.Topology.RuleTypesInfo.Where(ruleDesc => ruleDesc.IsValid).OrderBy(ruleDesc => ruleDesc.Name)
                join rule in this.m_project.Structure.Topology.AllRules
                    on ruleDesc.Type equals rule.Type
                    into guiRules
                where guiRules.Any()
                select new { GuiName = ruleDesc.Name, ruleDesc.Description, Rules = guiRules.OrderBy(rule2 => rule2.Name) };

            // The view is rebuilt from scratch on every call, including after an add or edit.
            // Clearing groups and items together keeps stale groups from lingering, and
            // BeginUpdate holds back redrawing until EndUpdate.
            this.ltvRules.BeginUpdate();
            this.ltvRules.Groups.Clear();
            this.ltvRules.Items.Clear();

            foreach (var ruleItem in ruleItemList) {
                ListViewGroup g = new ListViewGroup {
                    Header = ruleItem.GuiName,
                    HeaderAlignment = HorizontalAlignment.Left
                };

                this.ltvRules.Groups.Add(g);

                foreach (IFogTopologyRule rule in ruleItem.Rules) {
                    // The check box starts from the rule's Active flag. Any ItemChecked raised
                    // from here writes back the same value.
                    ListViewItem item = new ListViewItem {
                        Checked = rule.Active,
                        Text = rule.Name,
                        Tag = rule,
                        Group = g
                    };

                    // Sub-items must follow the column order: name, type, then feature classes.
                    // The sorter indexes SubItems by the clicked column, so every item needs one
                    // entry per column.
                    item.SubItems.Add(ruleItem.GuiName);

                    var featureClasses = FogTopologyFeatureClass.GetFeatureClassNamesAsList(rule.TopologyFeatureClasses);
                    item.SubItems.Add(featureClasses);

                    this.ltvRules.Items.Add(item);
                }
            }

            this.ltvRules.EndUpdate();
            // HeaderSize fits each column to its header text, and the last column fills the
            // remaining width.
            this.ltvRules.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        /// <summary>
        /// Performs the specified action on all <see cref="T:System.Windows.Forms.ListViewItem"/>s.
        /// </summary>
        /// <param name="action">The action to perform.</param>
        private void ForEach(Action<ListViewItem> action) {
            foreach (ListViewItem item in this.ltvRules.Items) {
                action(item);
            }
        }

        /// <summary>
        /// Updates the display state of the controls.
        /// </summary>
        private void UpdateControls() {
            // Remove works on any selection, but edit only on exactly one item. EditRuleClick
            // relies on this when it reads SelectedItems[0].
            this.btnRemoveRules.Enabled = this.ltvRules.SelectedItems.Count > 0;
            this.btnEditRule.Enabled = this.ltvRules.SelectedItems.Count == 1;
        }

        /// <summary>
        /// Determines whether the specified <see cref="IFeatureClass">feature class</see> is
        /// contained in the CalveNia workspace.
        /// </summary>
        /// <param name="featureClass">
        /// The <see cref="IFeatureClass"/> to determine for its validity.
        /// </param>
        /// <returns>
        ///   <c>true</c> if the specified featureclass is in the fog workspace; otherwise, <c>false</c>.
        /// </returns>
        private bool IsInFogWorkspace(IFeatureClass featureClass) {
            IWorkspace workspace = GdbUtils.GetWorkspaceByFeatureClass(featureClass);
            // This compares the workspace object by reference against the project's workspace.
            return workspace == ((IFogDbContext)this.m_project.Structure).Workspace;
        }
        #endregion

        #region Toolbar/Menu Event Handlers

        /// <summary>
        /// Handles the click event of the btnActivateAll control.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ActivateAllRules(object sender, EventArgs e) {
            // Each check change raises ItemChecked, which writes the new state straight into the
            // rule. Cancelling the dialog does not restore the earlier states.
            this.ForEach(item => item.Checked = true);
        }

        /// <summary>
        /// Handles the click event of the btnDeactivateAll control.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DeactiveAllRules(object sender, EventArgs e) {
            this.ForEach(item => item.Checked = false);
        }

        /// <summary>
        /// Handles the click event of the btnInvertActiveStates control.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void InvertRuleActiveStates(object sender, EventArgs e) {
            // With items a, b, c checked as true, false, true, this leaves them false, true,
            // false.
            this.ForEach(item => item.Checked = !item.Checked);
        }

        /// <summary>
        /// Handles the <see cref="ListView.ItemChecked"/> of the rules list view.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RuleActiveStateChanged(object sender, ItemCheckedEventArgs e) {
            // Items whose Tag is not a rule are ignored, so their check state is never stored
            // anywhere.
            IFogTopologyRule rule = e.Item.Tag as IFogTopologyRule;
            if (rule != null) {
                rule.Active = e.Item.Checked;
            }
        }

        /// <summary>
        /// Handles the <see cref="ListView.SelectedIndexChanged"/> of the rules list view.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SelectedRulesChanged(object sender, EventArgs e) {
            this.UpdateControls();
        }

        /// <summary>
        /// Handles the <see cref="ListView.ColumnClick"/> of the list view control.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event data.</param>
        private void ltvRules_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Sorting only works with this dialog's own sorter. Any other comparer leaves the
            // click unhandled.
            ListViewColumnSorter sorter = this.ltvRules.ListViewItemSorter as ListViewColumnSorter;

            if(sorter == null){
                return;
            }

            //  determine if clicked column is already the column that is being sorted
            if (e.Column == sorter.SortColumn) {
                // reverse the current sort direction for this column
                if (sorter.Order == SortOrder.Ascending) {
                    sorter.Order = SortOrder.Descending;
                } else {
                    sorter.Order = SortOrder.Ascending;
                }
            } else {
                // set the column number that is to be sorted; default to ascending
                sorter.SortColumn = e.Column;
                // A newly chosen column always starts ascending, whatever order the previous
                // column used.
                sorter.Order = SortOrder.Ascending;
            }

            // perform the sort with these new sort options
            this.ltvRules.Sort();
        }

        /// <summary>
        /// Handles the <see cref="E:AddRuleClick"/> event.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void AddRuleClick(object sender, EventArgs e) {
            // The rule dialog is disposed when the using block ends, even if it was cancelled.
            using(FogCatchmentTopologyRuleDialog dia = new FogCatchmentTopologyRuleDialog(this.m_project.Structure.Topology)) {
                if(dia.ShowDialog(this)==DialogResult.OK) {
                    var ruleItem = dia.Rule;
                    if(ruleItem!=null) {
                        // The rule is stored in the topology before the view is rebuilt, because
                        // the rebuild reads the topology again.
                        this.m_project.Structure.Topology.AddRule(ruleItem);

                        //reset and add selection
                        this.InitializeRuleView();
                        // Items are matched to the new rule by reference through their Tag, since
                        // the rebuild created fresh items.
                        this.ForEach(item => {
                            if(item.Tag==ruleItem){
                                item.Selected = true;
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="E:EditRuleClick"/> event.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void EditRuleClick(object sender, EventArgs e) {
            // Editing assumes exactly one item is selected, which UpdateControls enforces through
            // the button state.
            IFogTopologyRule rule = this.ltvRules.SelectedItems[0].Tag as IFogTopologyRule;
            if (rule == null) {
                return;
            }

            using(FogCatchmentTopologyRuleDialog dia = new FogCatchmentTopologyRuleDialog(this.m_project.Structure.Topology)) {
                // The edit dialog changes the rule object in place, so the same reference still
                // finds its item after the rebuild.
                dia.SetRuleBeingEdited(rule);
                if(dia.ShowDialog(this)==DialogResult.OK) {
                    
                    //reset and add selection
                    this.InitializeRuleView();
                    this.ForEach(item => {
                        if(item.Tag==rule){
                            item.Selected = true;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="E:RemoveRuleClick"/> event.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RemoveRuleClick(object sender, EventArgs e) {
            // Each rule is removed from the topology before its item leaves the list. Groups stay
            // until the next rebuild, even when they are left empty.
            this.ltvRules.BeginUpdate();
            foreach (ListViewItem item in this.ltvRules.SelectedItems) {
                this.m_project.Structure.Topology.RemoveRule(item.Tag as IFogTopologyRule);
                item.Remove();
            }
            this.ltvRules.EndUpdate();

            //update the controls
            this.UpdateControls();
        }
        #endregion
    }
}
