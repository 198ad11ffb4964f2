// ReSharper disable All
namespace PelraRo.Assistent
{
    partial class ucAssistPageEnd
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox txtResumee;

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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtResumee = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.txtResumee.Location = new System.Drawing.Point(93, 23);
            this.txtResumee.Multiline = true;
            this.txtResumee.Name = "txtResumee";
            this.txtResumee.ReadOnly = true;
            this.txtResumee.Size = new System.Drawing.Size(333, 178);
            this.txtResumee.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtResumee);
            this.Name = "ucAssistPageEnd";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
