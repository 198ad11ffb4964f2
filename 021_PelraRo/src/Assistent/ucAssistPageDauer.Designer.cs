// ReSharper disable All
namespace PelraRo.Assistent
{
    partial class ucAssistPageDauer
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DateTimePicker dtpEnde;
        private System.Windows.Forms.DateTimePicker dtpAnfang;
        private System.Windows.Forms.Label lblAnfang;
        private System.Windows.Forms.Label lblEnde;
        private System.Windows.Forms.Label lblIntervallbreite;
        private System.Windows.Forms.ComboBox cmbIntervall;
        private System.Windows.Forms.Label lblDauer;
        internal System.Windows.Forms.TextBox txtDauer;
        private System.Windows.Forms.Label lblMinute;
        private System.Windows.Forms.TextBox txtAnzahlwerte;
        private System.Windows.Forms.Label lblWerte;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucAssistPageDauer));
            this.dtpEnde = new System.Windows.Forms.DateTimePicker();
            this.dtpAnfang = new System.Windows.Forms.DateTimePicker();
            this.lblAnfang = new System.Windows.Forms.Label();
            this.lblEnde = new System.Windows.Forms.Label();
            this.lblIntervallbreite = new System.Windows.Forms.Label();
            this.cmbIntervall = new System.Windows.Forms.ComboBox();
            this.lblDauer = new System.Windows.Forms.Label();
            this.txtDauer = new System.Windows.Forms.TextBox();
            this.lblMinute = new System.Windows.Forms.Label();
            this.txtAnzahlwerte = new System.Windows.Forms.TextBox();
            this.lblWerte = new System.Windows.Forms.Label();
            this.SuspendLayout();
            resources.ApplyResources(this.dtpEnde, "dtpEnde");
            this.dtpEnde.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnde.Name = "dtpEnde";
            this.dtpEnde.ValueChanged += new System.EventHandler(this.dtpEnde_ValueChanged);
            resources.ApplyResources(this.dtpAnfang, "dtpAnfang");
            this.dtpAnfang.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpAnfang.Name = "dtpAnfang";
            this.dtpAnfang.ValueChanged += new System.EventHandler(this.dtpAnfang_ValueChanged);
            resources.ApplyResources(this.lblAnfang, "lblAnfang");
            this.lblAnfang.Name = "lblAnfang";
            resources.ApplyResources(this.lblEnde, "lblEnde");
            this.lblEnde.Name = "lblEnde";
            resources.ApplyResources(this.lblIntervallbreite, "lblIntervallbreite");
            this.lblIntervallbreite.Name = "lblIntervallbreite";
            resources.ApplyResources(this.cmbIntervall, "cmbIntervall");
            this.cmbIntervall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIntervall.FormattingEnabled = true;
            this.cmbIntervall.Name = "cmbIntervall";
            this.cmbIntervall.SelectedIndexChanged += new System.EventHandler(this.cmbIntervall_SelectedIndexChanged);
            resources.ApplyResources(this.lblDauer, "lblDauer");
            this.lblDauer.Name = "lblDauer";
            resources.ApplyResources(this.txtDauer, "txtDauer");
            this.txtDauer.Name = "txtDauer";
            this.txtDauer.ReadOnly = true;
            resources.ApplyResources(this.lblMinute, "lblMinute");
            this.lblMinute.Name = "lblMinute";
            resources.ApplyResources(this.txtAnzahlwerte, "txtAnzahlwerte");
            this.txtAnzahlwerte.Name = "txtAnzahlwerte";
            this.txtAnzahlwerte.ReadOnly = true;
            resources.ApplyResources(this.lblWerte, "lblWerte");
            this.lblWerte.Name = "lblWerte";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblWerte);
            this.Controls.Add(this.txtAnzahlwerte);
            this.Controls.Add(this.lblMinute);
            this.Controls.Add(this.txtDauer);
            this.Controls.Add(this.lblDauer);
            this.Controls.Add(this.cmbIntervall);
            this.Controls.Add(this.lblIntervallbreite);
            this.Controls.Add(this.lblEnde);
            this.Controls.Add(this.lblAnfang);
            this.Controls.Add(this.dtpAnfang);
            this.Controls.Add(this.dtpEnde);
            this.Name = "ucAssistPageDauer";
            this.Load += new System.EventHandler(this.ucAssistPageDauer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
