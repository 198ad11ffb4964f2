/*
 * Shows a list of CheckableItem objects in a checked list box and writes the user's choices back
 * to those objects only when the dialog closes with OK. Init loads each item with its current
 * Checked state. The split button checks every item, and its menu inverts or clears the checks.
 * All three selection handlers go through SetCheckStates, which holds the shared loop.
 * OnFormClosed copies the final check states back onto the same item objects. When the form is
 * shown modeless, OnKeyDown maps Return and Escape to the OK and Cancel buttons.
 */
using FOG.Project.GUI;
using FOG.Common;
using FOG.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FOG.Project
{
    public sealed class FOGCheckingForm : StandardApplicationDialog
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private CheckedListBox m_clbCheckingItems;
        private FOGSplitButton btnSelectionManager;
        private Button m_btnCancel;
        private Button m_btnOK;
        private ContextMenuStrip selectionMenuStrip;
        private ToolStripMenuItem btnInvertSelection;
        private ToolStripMenuItem btnUnselectAll;
        private Button btnHelp;
        #endregion

        public FOGCheckingForm(IEnumerable<CheckableItem> checkableItems)
        {
            InitializeComponent();
            Text = FOG.Common.Properties.Resources.CAPTION_CHECK_ITEMS;
            Init(checkableItems);
        }

        public void SetDialogHelpCode(FogHelpCodes helpCode)
        {
            DialogHelpCode = helpCode;
        }

        #region Handle events for this control
        private void btnSelectionManager_Click(object sender, EventArgs e)
        {
            // Checks every item: the filter picks only unchecked rows and the match sets each of
            // them to true, so rows already checked are not touched.
            SetCheckStates(index => m_clbCheckingItems.GetItemCheckState(index) == CheckState.Unchecked, (index) => true);
        }

        private void btnInvertSelection_Click(object sender, EventArgs e)
        {
            // A null filter visits every row, and the match returns the opposite of each row's
            // current state. For example, checked, unchecked, checked becomes unchecked, checked,
            // unchecked.
            SetCheckStates(null, index => m_clbCheckingItems.GetItemCheckState(index) == CheckState.Unchecked);
        }

        private void btnUnselectAll_Click(object sender, EventArgs e)
        {
            // Visits only the checked rows and clears them, so unchecked rows are left as they
            // are.
            SetCheckStates(index => m_clbCheckingItems.GetItemChecked(index), (index) => false);
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
        #endregion Handle events for this control

        #region Helper methods
        private void Init(IEnumerable<CheckableItem> checkableItems)
        {
            // A null sequence leaves the list empty, and OK then writes nothing back.
            if (checkableItems != null)
            {
                m_clbCheckingItems.BeginUpdate();
                foreach (CheckableItem item in checkableItems)
                {
                    // The item object itself is stored, not a copy of its text, so OnFormClosed
                    // can cast the list entries back and update them.
                    m_clbCheckingItems.Items.Add(item, item.Checked);
                }
                m_clbCheckingItems.EndUpdate();
            }
        }

        /// <summary>
        /// For each row index, filter decides whether the row is touched (null means every row) and
        /// match gives its new checked state. A null match makes the call do nothing. The
        /// BeginUpdate/EndUpdate pair redraws the list once rather than once per row.
        /// </summary>
        private void SetCheckStates(Predicate<int> filter, Predicate<int> match)
        {
            if (match != null)
            {
                m_clbCheckingItems.BeginUpdate();                
                for (int i = 0; i < m_clbCheckingItems.Items.Count; i++)
                {
                    if ((filter == null) || filter(i))
                    {
                        m_clbCheckingItems.SetItemChecked(i, match(i));
                    }
                }
                m_clbCheckingItems.EndUpdate();
            }
        }
        #endregion Helper methods

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Runs only for a modeless form and only if no earlier handler consumed the key.
            if (!e.Handled && !Modal)
            {
                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    m_btnOK.PerformClick();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    m_btnCancel.PerformClick();
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Cancel or any other result leaves every item's Checked value unchanged.
            if (DialogResult == DialogResult.OK)
            {
                for (int i = 0; i < m_clbCheckingItems.Items.Count; i++)
                {
                    // The cast holds because Init adds nothing but CheckableItem objects.
                    var checkableItem = (CheckableItem)m_clbCheckingItems.Items[i];
                    checkableItem.Checked = m_clbCheckingItems.GetItemChecked(i);
                }
            }
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label lblCaption;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGCheckingForm));
            this.m_clbCheckingItems = new System.Windows.Forms.CheckedListBox();
            this.btnSelectionManager = new FOG.Common.FOGSplitButton();
            this.selectionMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnInvertSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.btnUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            lblCaption = new System.Windows.Forms.Label();
            this.selectionMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            resources.ApplyResources(lblCaption, "lblCaption");
            lblCaption.Name = "lblCaption";
            // 
            // m_clbCheckingItems
            // 
            resources.ApplyResources(this.m_clbCheckingItems, "m_clbCheckingItems");
            this.m_clbCheckingItems.CheckOnClick = true;
            this.m_clbCheckingItems.FormattingEnabled = true;
            this.m_clbCheckingItems.Name = "m_clbCheckingItems";
            // 
            // btnSelectionManager
            // 
            resources.ApplyResources(this.btnSelectionManager, "btnSelectionManager");
            this.btnSelectionManager.ContextMenuStrip = this.selectionMenuStrip;
            this.btnSelectionManager.Name = "btnSelectionManager";
            this.btnSelectionManager.ShowSplit = true;
            this.btnSelectionManager.SplitMenuStrip = this.selectionMenuStrip;
            this.btnSelectionManager.UseVisualStyleBackColor = true;
            this.btnSelectionManager.Click += new System.EventHandler(this.btnSelectionManager_Click);
            // 
            // selectionMenuStrip
            // 
            this.selectionMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnInvertSelection,
            this.btnUnselectAll});
            this.selectionMenuStrip.Name = "selectionMenuStrip";
            this.selectionMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.selectionMenuStrip, "selectionMenuStrip");
            // 
            // btnInvertSelection
            // 
            this.btnInvertSelection.Name = "btnInvertSelection";
            resources.ApplyResources(this.btnInvertSelection, "btnInvertSelection");
            this.btnInvertSelection.Click += new System.EventHandler(this.btnInvertSelection_Click);
            // 
            // btnUnselectAll
            // 
            this.btnUnselectAll.Name = "btnUnselectAll";
            resources.ApplyResources(this.btnUnselectAll, "btnUnselectAll");
            this.btnUnselectAll.Click += new System.EventHandler(this.btnUnselectAll_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.CausesValidation = false;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // FOGCheckingForm
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.m_btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.btnSelectionManager);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(lblCaption);
            this.Controls.Add(this.m_clbCheckingItems);
            this.Name = "FOGCheckingForm";
            this.selectionMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
