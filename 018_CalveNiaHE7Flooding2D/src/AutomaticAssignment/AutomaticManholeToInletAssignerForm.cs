/*
 * A settings dialog for a ManholeToInletAssigner. The constructor stores the assigner and seeds
 * the two check boxes. Only the OK handler writes the check box states back to the assigner before
 * setting DialogResult.OK; Cancel leaves the assigner untouched. A caller should therefore read
 * ApplyOnSelectedOnly and OverwriteExistingAssignments only after an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using CalveNia.HE7Flooding2D.AutomaticAssignment;

namespace CalveNia.HE7Flooding2D.AutomaticAssignment
{
    /// <summary>
    /// A form that allows the user to set some parameters for the ManholeToInletAssigner
    /// </summary>
    public class AutomaticManholeToInletAssignerForm : FOG.Project.StandardApplicationDialog
    {
        /// <summary>
        /// The ManholeToInletAssigner which executes the manholeToInletAssignment. 
        /// </summary>
        private ManholeToInletAssigner m_assigner;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkApplyOnSelection;
        private System.Windows.Forms.CheckBox chkOverwriteExistingAssigments;
        private Button btnHelp;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomaticManholeToInletAssignerForm"/> class.
        /// </summary>
        /// <param name="assigner">The ManholeToInletAssigner which executes the manholeToInletAssignment.</param>
        public AutomaticManholeToInletAssignerForm(ManholeToInletAssigner assigner)
        {
            m_assigner = assigner;
            // The controls are created here, so this call has to come before the check boxes below
            // are given their starting values.
            InitializeComponent();

            this.DialogHelpCode = FOG.Interfaces.FogHelpCodes.FLOODING_2D_HELP_ID_KEY__ASSIGN_MANHOLES_TO_INLETS_COMMAND;

            chkOverwriteExistingAssigments.Checked = false;
            // Apply-on-selection starts checked exactly when the assigner reports an existing
            // inlet selection, and overwriting starts unchecked, so overwriting is opt-in each
            // time the dialog opens.
            chkApplyOnSelection.Checked = m_assigner.InletsSelectionExists;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // The settings are copied before DialogResult is set, so they are already on the
            // assigner when the dialog returns OK.
            m_assigner.ApplyOnSelectedOnly = chkApplyOnSelection.Checked;
            m_assigner.OverwriteExistingAssignments = chkOverwriteExistingAssigments.Checked;
            this.DialogResult = DialogResult.OK;
        }


        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer-created components are released here; the assigner is not disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutomaticManholeToInletAssignerForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkApplyOnSelection = new System.Windows.Forms.CheckBox();
            this.chkOverwriteExistingAssigments = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkApplyOnSelection
            // 
            resources.ApplyResources(this.chkApplyOnSelection, "chkApplyOnSelection");
            this.chkApplyOnSelection.Name = "chkApplyOnSelection";
            this.chkApplyOnSelection.UseVisualStyleBackColor = true;
            // 
            // chkOverwriteExistingAssigments
            // 
            resources.ApplyResources(this.chkOverwriteExistingAssigments, "chkOverwriteExistingAssigments");
            this.chkOverwriteExistingAssigments.Name = "chkOverwriteExistingAssigments";
            this.chkOverwriteExistingAssigments.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.CausesValidation = false;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // AutomaticManholeToInletAssignerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.chkOverwriteExistingAssigments);
            this.Controls.Add(this.chkApplyOnSelection);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "AutomaticManholeToInletAssignerForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
