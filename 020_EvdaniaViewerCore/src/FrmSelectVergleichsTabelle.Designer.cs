namespace Evdania.Viewer.Core
{
    partial class FrmSelectVergleichsTabelle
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
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSelectVergleichsTabelle));
            this.btnShow = new System.Windows.Forms.Button();
            this.btnAbort = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lbDiffAnzeigeModus = new System.Windows.Forms.Label();
            this.cboxVerglArt = new System.Windows.Forms.ComboBox();
            this.cbDatenbankliste = new System.Windows.Forms.ComboBox();
            this.lbVergleich = new System.Windows.Forms.Label();
            this.cboxFilter = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnShow
            // 
            this.btnShow.AccessibleDescription = null;
            this.btnShow.AccessibleName = null;
            resources.ApplyResources(this.btnShow, "btnShow");
            this.btnShow.BackgroundImage = null;
            this.btnShow.Font = null;
            this.btnShow.Name = "btnShow";
            this.toolTip1.SetToolTip(this.btnShow, resources.GetString("btnShow.ToolTip"));
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // btnAbort
            // 
            this.btnAbort.AccessibleDescription = null;
            this.btnAbort.AccessibleName = null;
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.BackgroundImage = null;
            this.btnAbort.Font = null;
            this.btnAbort.Name = "btnAbort";
            this.toolTip1.SetToolTip(this.btnAbort, resources.GetString("btnAbort.ToolTip"));
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.AccessibleDescription = null;
            this.btnHelp.AccessibleName = null;
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.BackgroundImage = null;
            this.btnHelp.Font = null;
            this.btnHelp.Name = "btnHelp";
            this.toolTip1.SetToolTip(this.btnHelp, resources.GetString("btnHelp.ToolTip"));
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lbDiffAnzeigeModus
            // 
            this.lbDiffAnzeigeModus.AccessibleDescription = null;
            this.lbDiffAnzeigeModus.AccessibleName = null;
            resources.ApplyResources(this.lbDiffAnzeigeModus, "lbDiffAnzeigeModus");
            this.lbDiffAnzeigeModus.Name = "lbDiffAnzeigeModus";
            this.toolTip1.SetToolTip(this.lbDiffAnzeigeModus, resources.GetString("lbDiffAnzeigeModus.ToolTip"));
            // 
            // cboxVerglArt
            // 
            this.cboxVerglArt.AccessibleDescription = null;
            this.cboxVerglArt.AccessibleName = null;
            resources.ApplyResources(this.cboxVerglArt, "cboxVerglArt");
            this.cboxVerglArt.BackgroundImage = null;
            this.cboxVerglArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxVerglArt.FormattingEnabled = true;
            this.cboxVerglArt.Name = "cboxVerglArt";
            this.toolTip1.SetToolTip(this.cboxVerglArt, resources.GetString("cboxVerglArt.ToolTip"));
            // 
            // cbDatenbankliste
            // 
            this.cbDatenbankliste.AccessibleDescription = null;
            this.cbDatenbankliste.AccessibleName = null;
            resources.ApplyResources(this.cbDatenbankliste, "cbDatenbankliste");
            this.cbDatenbankliste.BackgroundImage = null;
            this.cbDatenbankliste.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDatenbankliste.FormattingEnabled = true;
            this.cbDatenbankliste.Name = "cbDatenbankliste";
            this.toolTip1.SetToolTip(this.cbDatenbankliste, resources.GetString("cbDatenbankliste.ToolTip"));
            this.cbDatenbankliste.SelectedIndexChanged += new System.EventHandler(this.cbDatenbankliste_SelectedIndexChanged);
            // 
            // lbVergleich
            // 
            this.lbVergleich.AccessibleDescription = null;
            this.lbVergleich.AccessibleName = null;
            resources.ApplyResources(this.lbVergleich, "lbVergleich");
            this.lbVergleich.Name = "lbVergleich";
            this.toolTip1.SetToolTip(this.lbVergleich, resources.GetString("lbVergleich.ToolTip"));
            // 
            // cboxFilter
            // 
            this.cboxFilter.AccessibleDescription = null;
            this.cboxFilter.AccessibleName = null;
            resources.ApplyResources(this.cboxFilter, "cboxFilter");
            this.cboxFilter.BackgroundImage = null;
            this.cboxFilter.Checked = true;
            this.cboxFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cboxFilter.Font = null;
            this.cboxFilter.Name = "cboxFilter";
            this.toolTip1.SetToolTip(this.cboxFilter, resources.GetString("cboxFilter.ToolTip"));
            this.cboxFilter.UseVisualStyleBackColor = true;
            // 
            // FrmSelectVergleichsTabelle
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.cboxFilter);
            this.Controls.Add(this.lbDiffAnzeigeModus);
            this.Controls.Add(this.cboxVerglArt);
            this.Controls.Add(this.cbDatenbankliste);
            this.Controls.Add(this.lbVergleich);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.btnShow);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmSelectVergleichsTabelle";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FrmSelectVergleichsTabelle_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnShow;
        private System.Windows.Forms.Button btnAbort;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Label lbDiffAnzeigeModus;
        private System.Windows.Forms.ComboBox cboxVerglArt;
        private System.Windows.Forms.ComboBox cbDatenbankliste;
        private System.Windows.Forms.Label lbVergleich;
        private System.Windows.Forms.CheckBox cboxFilter;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
