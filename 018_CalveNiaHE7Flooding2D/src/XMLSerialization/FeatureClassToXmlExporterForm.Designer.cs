namespace CalveNia.HE7Flooding2D.XMLSerialization
{
  partial class FeatureClassToXmlExporterForm
  {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.TextBox txtSourcePath;
    private System.Windows.Forms.TextBox txtSourceName;
    private System.Windows.Forms.Button btnBrowseSource;

    /// <summary>
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.button1 = new System.Windows.Forms.Button();
      this.txtSourcePath = new System.Windows.Forms.TextBox();
      this.txtSourceName = new System.Windows.Forms.TextBox();
      this.btnBrowseSource = new System.Windows.Forms.Button();
      this.txtDestinationPath = new System.Windows.Forms.TextBox();
      this.chkExportWorkspace = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(338, 297);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(75, 23);
      this.button1.TabIndex = 0;
      this.button1.Text = "Ok";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // txtSourcePath
      // 
      this.txtSourcePath.Location = new System.Drawing.Point(20, 55);
      this.txtSourcePath.Name = "txtSourcePath";
      this.txtSourcePath.Size = new System.Drawing.Size(242, 20);
      this.txtSourcePath.TabIndex = 2;
      // 
      // txtSourceName
      // 
      this.txtSourceName.Location = new System.Drawing.Point(20, 82);
      this.txtSourceName.Name = "txtSourceName";
      this.txtSourceName.Size = new System.Drawing.Size(242, 20);
      this.txtSourceName.TabIndex = 3;
      // 
      // btnBrowseSource
      // 
      this.btnBrowseSource.Location = new System.Drawing.Point(328, 79);
      this.btnBrowseSource.Name = "btnBrowseSource";
      this.btnBrowseSource.Size = new System.Drawing.Size(65, 25);
      this.btnBrowseSource.TabIndex = 4;
      this.btnBrowseSource.Text = "Browse";
      this.btnBrowseSource.UseVisualStyleBackColor = true;
      this.btnBrowseSource.Click += new System.EventHandler(this.btnBrowseSource_Click);
      // 
      // txtDestinationPath
      // 
      this.txtDestinationPath.Location = new System.Drawing.Point(12, 202);
      this.txtDestinationPath.Name = "txtDestinationPath";
      this.txtDestinationPath.Size = new System.Drawing.Size(234, 20);
      this.txtDestinationPath.TabIndex = 5;
      // 
      // chkExportWorkspace
      // 
      this.chkExportWorkspace.AutoSize = true;
      this.chkExportWorkspace.Location = new System.Drawing.Point(24, 134);
      this.chkExportWorkspace.Name = "chkExportWorkspace";
      this.chkExportWorkspace.Size = new System.Drawing.Size(134, 17);
      this.chkExportWorkspace.TabIndex = 6;
      this.chkExportWorkspace.Text = "Exort entire workspace";
      this.chkExportWorkspace.UseVisualStyleBackColor = true;
      // 
      // FeatureClassToXmlExporterForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(425, 332);
      this.Controls.Add(this.chkExportWorkspace);
      this.Controls.Add(this.txtDestinationPath);
      this.Controls.Add(this.btnBrowseSource);
      this.Controls.Add(this.txtSourceName);
      this.Controls.Add(this.txtSourcePath);
      this.Controls.Add(this.button1);
      this.Name = "FeatureClassToXmlExporterForm";
      this.Text = "FeatureClassToXmlExporterForm";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    private System.Windows.Forms.TextBox txtDestinationPath;
    private System.Windows.Forms.CheckBox chkExportWorkspace;

  }
}
