namespace FOG.Project.FOG4Epanet.ExportImport.ResultsManager
{
    partial class ViewReportDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewReportDialog));
            this.chkReport1 = new System.Windows.Forms.CheckBox();
            this.chkReport2 = new System.Windows.Forms.CheckBox();
            this.chkReport3 = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnShow = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkReport1
            // 
            resources.ApplyResources(this.chkReport1, "chkReport1");
            this.chkReport1.Name = "chkReport1";
            this.chkReport1.UseVisualStyleBackColor = true;
            // 
            // chkReport2
            // 
            resources.ApplyResources(this.chkReport2, "chkReport2");
            this.chkReport2.Name = "chkReport2";
            this.chkReport2.UseVisualStyleBackColor = true;
            // 
            // chkReport3
            // 
            resources.ApplyResources(this.chkReport3, "chkReport3");
            this.chkReport3.Name = "chkReport3";
            this.chkReport3.UseVisualStyleBackColor = true;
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
            // btnShow
            // 
            resources.ApplyResources(this.btnShow, "btnShow");
            this.btnShow.Name = "btnShow";
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // ViewReportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnShow);
            this.Controls.Add(this.chkReport3);
            this.Controls.Add(this.chkReport2);
            this.Controls.Add(this.chkReport1);
            this.Name = "ViewReportDialog";
            this.Load += new System.EventHandler(this.ViewReportDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkReport1;
        private System.Windows.Forms.CheckBox chkReport2;
        private System.Windows.Forms.CheckBox chkReport3;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnShow;
    }
}
