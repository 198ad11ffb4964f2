namespace CalveNia.HE7Flooding2D.AutomaticAssignment
{
    partial class AutomaticInletToManholeAssignerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkApplyOnSelection;
        private System.Windows.Forms.CheckBox chkOverwriteExistingAssigments;
        private System.Windows.Forms.Button btnHelp;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkApplyOnSelection = new System.Windows.Forms.CheckBox();
            this.chkOverwriteExistingAssigments = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();

            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(111, 123);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(201, 123);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkApplyOnSelection
            // 
            this.chkApplyOnSelection.AutoSize = true;
            this.chkApplyOnSelection.Location = new System.Drawing.Point(34, 31);
            this.chkApplyOnSelection.Name = "chkApplyOnSelection";
            this.chkApplyOnSelection.Size = new System.Drawing.Size(113, 17);
            this.chkApplyOnSelection.TabIndex = 3;
            this.chkApplyOnSelection.Text = "Apply on selection";
            this.chkApplyOnSelection.UseVisualStyleBackColor = true;
            // 
            // chkOverwriteExistingAssigments
            // 
            this.chkOverwriteExistingAssigments.AutoSize = true;
            this.chkOverwriteExistingAssigments.Location = new System.Drawing.Point(34, 61);
            this.chkOverwriteExistingAssigments.Name = "chkOverwriteExistingAssigments";
            this.chkOverwriteExistingAssigments.Size = new System.Drawing.Size(167, 17);
            this.chkOverwriteExistingAssigments.TabIndex = 4;
            this.chkOverwriteExistingAssigments.Text = "Overwrite existing assignments";
            this.chkOverwriteExistingAssigments.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.CausesValidation = false;
            this.btnHelp.Location = new System.Drawing.Point(21, 123);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 5;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // AutomaticInletToManholeAssignerForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.chkOverwriteExistingAssigments);
            this.Controls.Add(this.chkApplyOnSelection);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "AutomaticInletToManholeAssignerForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
