namespace PelraRo.Assistent
{
    partial class ucAssistPageKostra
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucAssistPageKostra));
            this.pnDWDKostraFelder = new System.Windows.Forms.Panel();
            this.line1 = new System.Windows.Forms.GroupBox();
            this.line2 = new System.Windows.Forms.GroupBox();
            this.txtT100D12std = new System.Windows.Forms.TextBox();
            this.txtT100D24std = new System.Windows.Forms.TextBox();
            this.txtT100D48std = new System.Windows.Forms.TextBox();
            this.txtT100D72std = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.lblx = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.txtT1D15min = new System.Windows.Forms.TextBox();
            this.txtT1D60min = new System.Windows.Forms.TextBox();
            this.txtT1D12std = new System.Windows.Forms.TextBox();
            this.txtT1D24std = new System.Windows.Forms.TextBox();
            this.txtT1D48std = new System.Windows.Forms.TextBox();
            this.txtT1D72std = new System.Windows.Forms.TextBox();
            this.txtT100D15min = new System.Windows.Forms.TextBox();
            this.txtT100D60min = new System.Windows.Forms.TextBox();
            this.cmdKopieren = new System.Windows.Forms.Button();
            this.cmbKostra = new System.Windows.Forms.ComboBox();
            this.cmdImport = new System.Windows.Forms.Button();
            this.pnDWDKostraFelder.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnDWDKostraFelder
            // 
            this.pnDWDKostraFelder.AccessibleDescription = null;
            this.pnDWDKostraFelder.AccessibleName = null;
            resources.ApplyResources(this.pnDWDKostraFelder, "pnDWDKostraFelder");
            this.pnDWDKostraFelder.BackgroundImage = null;
            this.pnDWDKostraFelder.Controls.Add(this.line1);
            this.pnDWDKostraFelder.Controls.Add(this.line2);
            this.pnDWDKostraFelder.Controls.Add(this.txtT100D12std);
            this.pnDWDKostraFelder.Controls.Add(this.txtT100D24std);
            this.pnDWDKostraFelder.Controls.Add(this.txtT100D48std);
            this.pnDWDKostraFelder.Controls.Add(this.txtT100D72std);
            this.pnDWDKostraFelder.Controls.Add(this.label24);
            this.pnDWDKostraFelder.Controls.Add(this.label25);
            this.pnDWDKostraFelder.Controls.Add(this.label26);
            this.pnDWDKostraFelder.Controls.Add(this.label27);
            this.pnDWDKostraFelder.Controls.Add(this.label28);
            this.pnDWDKostraFelder.Controls.Add(this.label29);
            this.pnDWDKostraFelder.Controls.Add(this.label16);
            this.pnDWDKostraFelder.Controls.Add(this.label17);
            this.pnDWDKostraFelder.Controls.Add(this.label18);
            this.pnDWDKostraFelder.Controls.Add(this.label19);
            this.pnDWDKostraFelder.Controls.Add(this.label20);
            this.pnDWDKostraFelder.Controls.Add(this.lblx);
            this.pnDWDKostraFelder.Controls.Add(this.label22);
            this.pnDWDKostraFelder.Controls.Add(this.label23);
            this.pnDWDKostraFelder.Controls.Add(this.txtT1D15min);
            this.pnDWDKostraFelder.Controls.Add(this.txtT1D60min);
            this.pnDWDKostraFelder.Controls.Add(this.txtT1D12std);
            this.pnDWDKostraFelder.Controls.Add(this.txtT1D24std);
            this.pnDWDKostraFelder.Controls.Add(this.txtT1D48std);
            this.pnDWDKostraFelder.Controls.Add(this.txtT1D72std);
            this.pnDWDKostraFelder.Controls.Add(this.txtT100D15min);
            this.pnDWDKostraFelder.Controls.Add(this.txtT100D60min);
            this.pnDWDKostraFelder.Font = null;
            this.pnDWDKostraFelder.Name = "pnDWDKostraFelder";
            // 
            // line1
            // 
            this.line1.AccessibleDescription = null;
            this.line1.AccessibleName = null;
            resources.ApplyResources(this.line1, "line1");
            this.line1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.line1.BackgroundImage = null;
            this.line1.Font = null;
            this.line1.Name = "line1";
            this.line1.TabStop = false;
            this.line1.Tag = "DoSetEnable";
            // 
            // line2
            // 
            this.line2.AccessibleDescription = null;
            this.line2.AccessibleName = null;
            resources.ApplyResources(this.line2, "line2");
            this.line2.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.line2.BackgroundImage = null;
            this.line2.Font = null;
            this.line2.Name = "line2";
            this.line2.TabStop = false;
            this.line2.Tag = "DoSetEnable";
            // 
            // txtT100D12std
            // 
            this.txtT100D12std.AccessibleDescription = null;
            this.txtT100D12std.AccessibleName = null;
            resources.ApplyResources(this.txtT100D12std, "txtT100D12std");
            this.txtT100D12std.BackgroundImage = null;
            this.txtT100D12std.Font = null;
            this.txtT100D12std.Name = "txtT100D12std";
            // 
            // txtT100D24std
            // 
            this.txtT100D24std.AccessibleDescription = null;
            this.txtT100D24std.AccessibleName = null;
            resources.ApplyResources(this.txtT100D24std, "txtT100D24std");
            this.txtT100D24std.BackgroundImage = null;
            this.txtT100D24std.Font = null;
            this.txtT100D24std.Name = "txtT100D24std";
            // 
            // txtT100D48std
            // 
            this.txtT100D48std.AccessibleDescription = null;
            this.txtT100D48std.AccessibleName = null;
            resources.ApplyResources(this.txtT100D48std, "txtT100D48std");
            this.txtT100D48std.BackgroundImage = null;
            this.txtT100D48std.Font = null;
            this.txtT100D48std.Name = "txtT100D48std";
            // 
            // txtT100D72std
            // 
            this.txtT100D72std.AccessibleDescription = null;
            this.txtT100D72std.AccessibleName = null;
            resources.ApplyResources(this.txtT100D72std, "txtT100D72std");
            this.txtT100D72std.BackgroundImage = null;
            this.txtT100D72std.Font = null;
            this.txtT100D72std.Name = "txtT100D72std";
            // 
            // label24
            // 
            this.label24.AccessibleDescription = null;
            this.label24.AccessibleName = null;
            resources.ApplyResources(this.label24, "label24");
            this.label24.Font = null;
            this.label24.Name = "label24";
            // 
            // label25
            // 
            this.label25.AccessibleDescription = null;
            this.label25.AccessibleName = null;
            resources.ApplyResources(this.label25, "label25");
            this.label25.Font = null;
            this.label25.Name = "label25";
            // 
            // label26
            // 
            this.label26.AccessibleDescription = null;
            this.label26.AccessibleName = null;
            resources.ApplyResources(this.label26, "label26");
            this.label26.Font = null;
            this.label26.Name = "label26";
            // 
            // label27
            // 
            this.label27.AccessibleDescription = null;
            this.label27.AccessibleName = null;
            resources.ApplyResources(this.label27, "label27");
            this.label27.Font = null;
            this.label27.Name = "label27";
            // 
            // label28
            // 
            this.label28.AccessibleDescription = null;
            this.label28.AccessibleName = null;
            resources.ApplyResources(this.label28, "label28");
            this.label28.Font = null;
            this.label28.Name = "label28";
            // 
            // label29
            // 
            this.label29.AccessibleDescription = null;
            this.label29.AccessibleName = null;
            resources.ApplyResources(this.label29, "label29");
            this.label29.Font = null;
            this.label29.Name = "label29";
            // 
            // label16
            // 
            this.label16.AccessibleDescription = null;
            this.label16.AccessibleName = null;
            resources.ApplyResources(this.label16, "label16");
            this.label16.Font = null;
            this.label16.Name = "label16";
            // 
            // label17
            // 
            this.label17.AccessibleDescription = null;
            this.label17.AccessibleName = null;
            resources.ApplyResources(this.label17, "label17");
            this.label17.Font = null;
            this.label17.Name = "label17";
            // 
            // label18
            // 
            this.label18.AccessibleDescription = null;
            this.label18.AccessibleName = null;
            resources.ApplyResources(this.label18, "label18");
            this.label18.Font = null;
            this.label18.Name = "label18";
            // 
            // label19
            // 
            this.label19.AccessibleDescription = null;
            this.label19.AccessibleName = null;
            resources.ApplyResources(this.label19, "label19");
            this.label19.Font = null;
            this.label19.Name = "label19";
            // 
            // label20
            // 
            this.label20.AccessibleDescription = null;
            this.label20.AccessibleName = null;
            resources.ApplyResources(this.label20, "label20");
            this.label20.Font = null;
            this.label20.Name = "label20";
            // 
            // lblx
            // 
            this.lblx.AccessibleDescription = null;
            this.lblx.AccessibleName = null;
            resources.ApplyResources(this.lblx, "lblx");
            this.lblx.Font = null;
            this.lblx.Name = "lblx";
            // 
            // label22
            // 
            this.label22.AccessibleDescription = null;
            this.label22.AccessibleName = null;
            resources.ApplyResources(this.label22, "label22");
            this.label22.Font = null;
            this.label22.Name = "label22";
            // 
            // label23
            // 
            this.label23.AccessibleDescription = null;
            this.label23.AccessibleName = null;
            resources.ApplyResources(this.label23, "label23");
            this.label23.Font = null;
            this.label23.Name = "label23";
            // 
            // txtT1D15min
            // 
            this.txtT1D15min.AccessibleDescription = null;
            this.txtT1D15min.AccessibleName = null;
            resources.ApplyResources(this.txtT1D15min, "txtT1D15min");
            this.txtT1D15min.BackgroundImage = null;
            this.txtT1D15min.Font = null;
            this.txtT1D15min.Name = "txtT1D15min";
            // 
            // txtT1D60min
            // 
            this.txtT1D60min.AccessibleDescription = null;
            this.txtT1D60min.AccessibleName = null;
            resources.ApplyResources(this.txtT1D60min, "txtT1D60min");
            this.txtT1D60min.BackgroundImage = null;
            this.txtT1D60min.Font = null;
            this.txtT1D60min.Name = "txtT1D60min";
            // 
            // txtT1D12std
            // 
            this.txtT1D12std.AccessibleDescription = null;
            this.txtT1D12std.AccessibleName = null;
            resources.ApplyResources(this.txtT1D12std, "txtT1D12std");
            this.txtT1D12std.BackgroundImage = null;
            this.txtT1D12std.Font = null;
            this.txtT1D12std.Name = "txtT1D12std";
            // 
            // txtT1D24std
            // 
            this.txtT1D24std.AccessibleDescription = null;
            this.txtT1D24std.AccessibleName = null;
            resources.ApplyResources(this.txtT1D24std, "txtT1D24std");
            this.txtT1D24std.BackgroundImage = null;
            this.txtT1D24std.Font = null;
            this.txtT1D24std.Name = "txtT1D24std";
            // 
            // txtT1D48std
            // 
            this.txtT1D48std.AccessibleDescription = null;
            this.txtT1D48std.AccessibleName = null;
            resources.ApplyResources(this.txtT1D48std, "txtT1D48std");
            this.txtT1D48std.BackgroundImage = null;
            this.txtT1D48std.Font = null;
            this.txtT1D48std.Name = "txtT1D48std";
            // 
            // txtT1D72std
            // 
            this.txtT1D72std.AccessibleDescription = null;
            this.txtT1D72std.AccessibleName = null;
            resources.ApplyResources(this.txtT1D72std, "txtT1D72std");
            this.txtT1D72std.BackgroundImage = null;
            this.txtT1D72std.Font = null;
            this.txtT1D72std.Name = "txtT1D72std";
            // 
            // txtT100D15min
            // 
            this.txtT100D15min.AccessibleDescription = null;
            this.txtT100D15min.AccessibleName = null;
            resources.ApplyResources(this.txtT100D15min, "txtT100D15min");
            this.txtT100D15min.BackgroundImage = null;
            this.txtT100D15min.Font = null;
            this.txtT100D15min.Name = "txtT100D15min";
            // 
            // txtT100D60min
            // 
            this.txtT100D60min.AccessibleDescription = null;
            this.txtT100D60min.AccessibleName = null;
            resources.ApplyResources(this.txtT100D60min, "txtT100D60min");
            this.txtT100D60min.BackgroundImage = null;
            this.txtT100D60min.Font = null;
            this.txtT100D60min.Name = "txtT100D60min";
            // 
            // cmdKopieren
            // 
            this.cmdKopieren.AccessibleDescription = null;
            this.cmdKopieren.AccessibleName = null;
            resources.ApplyResources(this.cmdKopieren, "cmdKopieren");
            this.cmdKopieren.BackgroundImage = null;
            this.cmdKopieren.Font = null;
            this.cmdKopieren.Name = "cmdKopieren";
            this.cmdKopieren.UseVisualStyleBackColor = true;
            this.cmdKopieren.Click += new System.EventHandler(this.cmdKopieren_Click);
            // 
            // cmbKostra
            // 
            this.cmbKostra.AccessibleDescription = null;
            this.cmbKostra.AccessibleName = null;
            resources.ApplyResources(this.cmbKostra, "cmbKostra");
            this.cmbKostra.BackgroundImage = null;
            this.cmbKostra.Font = null;
            this.cmbKostra.FormattingEnabled = true;
            this.cmbKostra.Name = "cmbKostra";
            // 
            // cmdImport
            // 
            this.cmdImport.AccessibleDescription = null;
            this.cmdImport.AccessibleName = null;
            resources.ApplyResources(this.cmdImport, "cmdImport");
            this.cmdImport.BackgroundImage = null;
            this.cmdImport.Font = null;
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.UseVisualStyleBackColor = true;
            this.cmdImport.Click += new System.EventHandler(this.cmdImport_Click);
            // 
            // ucAssistPageKostra
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.cmdImport);
            this.Controls.Add(this.cmbKostra);
            this.Controls.Add(this.cmdKopieren);
            this.Controls.Add(this.pnDWDKostraFelder);
            this.Font = null;
            this.Name = "ucAssistPageKostra";
            this.Load += new System.EventHandler(this.ucAssistPageKostra_Load);
            this.pnDWDKostraFelder.ResumeLayout(false);
            this.pnDWDKostraFelder.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnDWDKostraFelder;
        private System.Windows.Forms.TextBox txtT100D12std;
        private System.Windows.Forms.TextBox txtT100D24std;
        private System.Windows.Forms.TextBox txtT100D48std;
        private System.Windows.Forms.TextBox txtT100D72std;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label lblx;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtT1D15min;
        private System.Windows.Forms.TextBox txtT1D60min;
        private System.Windows.Forms.TextBox txtT1D12std;
        private System.Windows.Forms.TextBox txtT1D24std;
        private System.Windows.Forms.TextBox txtT1D48std;
        private System.Windows.Forms.TextBox txtT1D72std;
        private System.Windows.Forms.TextBox txtT100D15min;
        private System.Windows.Forms.TextBox txtT100D60min;
        private System.Windows.Forms.Button cmdKopieren;
        private System.Windows.Forms.ComboBox cmbKostra;
        private System.Windows.Forms.GroupBox line2;
        private System.Windows.Forms.GroupBox line1;
        private System.Windows.Forms.Button cmdImport;
    }
}
