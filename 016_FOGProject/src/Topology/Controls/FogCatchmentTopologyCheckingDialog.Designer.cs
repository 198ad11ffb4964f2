namespace FOG.Project.Topology.Controls {
    partial class FogCatchmentTopologyCheckingDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FogCatchmentTopologyCheckingDialog));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.chbUseCurrentExtent = new System.Windows.Forms.CheckBox();
            this.ltvRules = new System.Windows.Forms.ListView();
            this.clnRuleName = new System.Windows.Forms.ColumnHeader();
            this.clnRuleType = new System.Windows.Forms.ColumnHeader();
            this.clnFeatureClasses = new System.Windows.Forms.ColumnHeader();
            this.ActivationMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnDeactivateAll = new System.Windows.Forms.ToolStripMenuItem();
            this.btnInvertActiveStates = new System.Windows.Forms.ToolStripMenuItem();
            this.btnActivateAllRules = new FOG.Common.FOGSplitButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddRule = new System.Windows.Forms.ToolStripButton();
            this.btnEditRule = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveRules = new System.Windows.Forms.ToolStripButton();
            this.btnHelp = new System.Windows.Forms.Button();
            this.pnlToolbar = new System.Windows.Forms.Panel();
            this.ActivationMenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.pnlToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Layers.bmp");
            // 
            // chbUseCurrentExtent
            // 
            resources.ApplyResources(this.chbUseCurrentExtent, "chbUseCurrentExtent");
            this.chbUseCurrentExtent.Checked = true;
            this.chbUseCurrentExtent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbUseCurrentExtent.Name = "chbUseCurrentExtent";
            this.chbUseCurrentExtent.UseVisualStyleBackColor = true;
            // 
            // ltvRules
            // 
            resources.ApplyResources(this.ltvRules, "ltvRules");
            this.ltvRules.CheckBoxes = true;
            this.ltvRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clnRuleName,
            this.clnRuleType,
            this.clnFeatureClasses});
            this.ltvRules.FullRowSelect = true;
            this.ltvRules.HideSelection = false;
            this.ltvRules.Name = "ltvRules";
            this.ltvRules.ShowItemToolTips = true;
            this.ltvRules.UseCompatibleStateImageBehavior = false;
            this.ltvRules.View = System.Windows.Forms.View.Details;
            this.ltvRules.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ltvRules_ColumnClick);
            this.ltvRules.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.RuleActiveStateChanged);
            this.ltvRules.SelectedIndexChanged += new System.EventHandler(this.SelectedRulesChanged);
            // 
            // clnRuleName
            // 
            resources.ApplyResources(this.clnRuleName, "clnRuleName");
            // 
            // clnRuleType
            // 
            resources.ApplyResources(this.clnRuleType, "clnRuleType");
            // 
            // clnFeatureClasses
            // 
            resources.ApplyResources(this.clnFeatureClasses, "clnFeatureClasses");
            // 
            // ActivationMenu
            // 
            resources.ApplyResources(this.ActivationMenu, "ActivationMenu");
            this.ActivationMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ActivationMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnDeactivateAll,
            this.btnInvertActiveStates});
            this.ActivationMenu.Name = "SelectionMenu";
            // 
            // btnDeactivateAll
            // 
            resources.ApplyResources(this.btnDeactivateAll, "btnDeactivateAll");
            this.btnDeactivateAll.Name = "btnDeactivateAll";
            this.btnDeactivateAll.Click += new System.EventHandler(this.DeactiveAllRules);
            // 
            // btnInvertActiveStates
            // 
            resources.ApplyResources(this.btnInvertActiveStates, "btnInvertActiveStates");
            this.btnInvertActiveStates.Name = "btnInvertActiveStates";
            this.btnInvertActiveStates.Click += new System.EventHandler(this.InvertRuleActiveStates);
            // 
            // btnActivateAllRules
            // 
            resources.ApplyResources(this.btnActivateAllRules, "btnActivateAllRules");
            this.btnActivateAllRules.ContextMenuStrip = this.ActivationMenu;
            this.btnActivateAllRules.Name = "btnActivateAllRules";
            this.btnActivateAllRules.ShowSplit = true;
            this.btnActivateAllRules.SplitMenuStrip = this.ActivationMenu;
            this.btnActivateAllRules.UseVisualStyleBackColor = true;
            this.btnActivateAllRules.Click += new System.EventHandler(this.ActivateAllRules);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddRule,
            this.btnEditRule,
            this.btnRemoveRules});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btnAddRule
            // 
            resources.ApplyResources(this.btnAddRule, "btnAddRule");
            this.btnAddRule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddRule.Name = "btnAddRule";
            this.btnAddRule.Click += new System.EventHandler(this.AddRuleClick);
            // 
            // btnEditRule
            // 
            resources.ApplyResources(this.btnEditRule, "btnEditRule");
            this.btnEditRule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditRule.Name = "btnEditRule";
            this.btnEditRule.Click += new System.EventHandler(this.EditRuleClick);
            // 
            // btnRemoveRules
            // 
            resources.ApplyResources(this.btnRemoveRules, "btnRemoveRules");
            this.btnRemoveRules.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveRules.Name = "btnRemoveRules";
            this.btnRemoveRules.Click += new System.EventHandler(this.RemoveRuleClick);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.CausesValidation = false;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // pnlToolbar
            // 
            resources.ApplyResources(this.pnlToolbar, "pnlToolbar");
            this.pnlToolbar.Controls.Add(this.toolStrip1);
            this.pnlToolbar.Name = "pnlToolbar";
            // 
            // FogCatchmentTopologyCheckingDialog
            // 
            this.AcceptButton = this.btnStart;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.pnlToolbar);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.ltvRules);
            this.Controls.Add(this.btnActivateAllRules);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.chbUseCurrentExtent);
            this.Name = "FogCatchmentTopologyCheckingDialog";
            this.ActivationMenu.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlToolbar.ResumeLayout(false);
            this.pnlToolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.CheckBox chbUseCurrentExtent;
        private System.Windows.Forms.ListView ltvRules;
        private System.Windows.Forms.ColumnHeader clnRuleType;
        private System.Windows.Forms.ColumnHeader clnFeatureClasses;
        private System.Windows.Forms.ColumnHeader clnRuleName;
        private System.Windows.Forms.ContextMenuStrip ActivationMenu;
        private System.Windows.Forms.ToolStripMenuItem btnDeactivateAll;
        private System.Windows.Forms.ToolStripMenuItem btnInvertActiveStates;
        private Common.FOGSplitButton btnActivateAllRules;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAddRule;
        private System.Windows.Forms.ToolStripButton btnEditRule;
        private System.Windows.Forms.ToolStripButton btnRemoveRules;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Panel pnlToolbar;

        /// <summary>
        /// A list view column sorter to be used when sorting list views.
        /// </summary>
        /// <remarks>
        /// This class is based upon the sample provided at
        /// http://msdn.microsoft.com/en-us/library/ms996467.aspx#lvclksrt_topic6
        /// with modifications to it to allow the user to reverse the current sort direction.
        /// </remarks>
        private sealed class ListViewColumnSorter : System.Collections.IComparer {
            /// <summary>
            /// The .net framework object comparer used for comparing arbitrary objects.
            /// </summary>
            readonly System.Collections.CaseInsensitiveComparer m_objectCompare;

            /// <summary>
            /// Initializes a new instance of the <see cref="ListViewColumnSorter"/> class.
            /// </summary>
            public ListViewColumnSorter() {
                // initialize the CaseInsensitiveComparer object
                this.m_objectCompare = new System.Collections.CaseInsensitiveComparer();
            }

            /// <summary>
            /// Compares the specified <see cref="System.Windows.Forms.ListViewItem"/>s.
            /// </summary>
            /// <param name="x">The first ListView item.</param>
            /// <param name="y">The second ListView item.</param>
            /// <returns>
            /// A signed integer that indicates the <see cref="System.Windows.Forms.ListViewItem"/>
            /// relative values of each other.
            /// </returns>
            public int Compare(object x, object y) {
                // Cast the objects to be compared to ListViewItem objects
                System.Windows.Forms.ListViewItem itemX = (System.Windows.Forms.ListViewItem)x;
                System.Windows.Forms.ListViewItem itemY = (System.Windows.Forms.ListViewItem)y;

                // Compare the two items
                int compareResult = this.m_objectCompare.Compare(
                    itemX.SubItems[this.SortColumn].Text,
                    itemY.SubItems[this.SortColumn].Text);

                // Calculate correct return value based on object comparison
                if(this.Order == System.Windows.Forms.SortOrder.Ascending) {
                    return compareResult;
                } else if(this.Order == System.Windows.Forms.SortOrder.Descending) {
                    // Descending sort is selected, return negative result of compare operation
                    return -compareResult;
                } else {
                    // Return '0' to indicate they are equal
                    return 0;
                }
            }

            /// <summary>
            /// Gets or sets the index of the column to which to apply the sorting operation (Defaults to '0').
            /// </summary>
            /// <value>The index of the sort column.</value>
            public int SortColumn { get; set; }

            /// <summary>
            /// Gets or sets the order in which to sort.
            /// </summary>
            /// <value>The sort order.</value>
            public System.Windows.Forms.SortOrder Order { get; set; }
        }


    }
}
