namespace FOG.Project.Network {
    partial class SelectEndPipesAndManholesDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectEndPipesAndManholesDialog));
            this.rbSelectPipesOnly = new System.Windows.Forms.RadioButton();
            this.rbSelectManholesOnly = new System.Windows.Forms.RadioButton();
            this.rbSelectPipesAndManholes = new System.Windows.Forms.RadioButton();
            this.chkUseSelectedPipes = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbSelectPipesOnly
            // 
            resources.ApplyResources(this.rbSelectPipesOnly, "rbSelectPipesOnly");
            this.rbSelectPipesOnly.Name = "rbSelectPipesOnly";
            this.rbSelectPipesOnly.UseVisualStyleBackColor = true;
            // 
            // rbSelectManholesOnly
            // 
            resources.ApplyResources(this.rbSelectManholesOnly, "rbSelectManholesOnly");
            this.rbSelectManholesOnly.Name = "rbSelectManholesOnly";
            this.rbSelectManholesOnly.UseVisualStyleBackColor = true;
            // 
            // rbSelectPipesAndManholes
            // 
            resources.ApplyResources(this.rbSelectPipesAndManholes, "rbSelectPipesAndManholes");
            this.rbSelectPipesAndManholes.Checked = true;
            this.rbSelectPipesAndManholes.Name = "rbSelectPipesAndManholes";
            this.rbSelectPipesAndManholes.TabStop = true;
            this.rbSelectPipesAndManholes.UseVisualStyleBackColor = true;
            // 
            // chkUseSelectedPipes
            // 
            resources.ApplyResources(this.chkUseSelectedPipes, "chkUseSelectedPipes");
            this.chkUseSelectedPipes.Name = "chkUseSelectedPipes";
            this.chkUseSelectedPipes.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.CausesValidation = false;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // SelectEndPipesAndManholesDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkUseSelectedPipes);
            this.Controls.Add(this.rbSelectPipesAndManholes);
            this.Controls.Add(this.rbSelectManholesOnly);
            this.Controls.Add(this.rbSelectPipesOnly);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SelectEndPipesAndManholesDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbSelectPipesOnly;
        private System.Windows.Forms.RadioButton rbSelectManholesOnly;
        private System.Windows.Forms.RadioButton rbSelectPipesAndManholes;
        private System.Windows.Forms.CheckBox chkUseSelectedPipes;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }

}
