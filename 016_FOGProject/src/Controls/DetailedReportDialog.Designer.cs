namespace FOG.Project.Controls
{
    partial class DetailedReportDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailedReportDialog));
            this.m_btnOK = new System.Windows.Forms.Button();
            this.txtMessages = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            // 
            // txtMessages
            // 
            resources.ApplyResources(this.txtMessages, "txtMessages");
            this.txtMessages.BackColor = System.Drawing.SystemColors.Control;
            this.txtMessages.Name = "txtMessages";
            this.txtMessages.ReadOnly = true;
            // 
            // DetailedReportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtMessages);
            this.Controls.Add(this.m_btnOK);
            this.Name = "DetailedReportDialog";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.RichTextBox txtMessages;
    }
}
