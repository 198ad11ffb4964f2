namespace CalveNia.HE7Flooding2D.ProcessManagement
{
    public partial class ProcessManagerForm : System.Windows.Forms.Form
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessManagerForm));
            this.panelProcessList = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panelProcessList
            // 
            resources.ApplyResources(this.panelProcessList, "panelProcessList");
            this.panelProcessList.Name = "panelProcessList";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ProcessManagerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.panelProcessList);
            this.Name = "ProcessManagerForm";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelProcessList;
        private System.Windows.Forms.Button btnOk;
    }
}
