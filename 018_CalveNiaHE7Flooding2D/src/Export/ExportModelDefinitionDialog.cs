/*
 * Collects the user's choices for a model definition export and hands them to a
 * ModelDefinitionExportManager. The constructor builds the controls, ticks five of the six feature
 * boxes and fills in a default name. The OK handler copies every checkbox and the name onto the
 * manager, then sets the dialog result. Cancel sets only the result, and Help opens the dialog's
 * help topic.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FOG.Interfaces;
using FOG.Project;

using CalveNia.HE7Flooding2D.Properties;


namespace CalveNia.HE7Flooding2D.Export
{
  public class ExportModelDefinitionDialog : StandardApplicationDialog
  {
    private Button btnOk;
    private Button btnCancel;
    private CheckBox checkBoxBuildings;
    private CheckBox checkBoxBreaklines;
    private CheckBox checkBox2DGroundtypeAreas;
    private CheckBox checkBoxInlets;
    private CheckBox checkBoxMeasures;

    /// <summary>
    /// Receives the user's settings only when OK is pressed; Cancel leaves it unchanged.
    /// </summary>
    private readonly ModelDefinitionExportManager m_exportManager;

    public ExportModelDefinitionDialog(ModelDefinitionExportManager exportManager)
    {
      InitializeComponent();

      DialogHelpCode = FogHelpCodes.ExportModelDefinitionDialog;

      // Five feature boxes start ticked. chkHystem2D is not set here, so its starting state comes
      // from InitializeComponent.
      this.checkBoxBuildings.Checked = true;
      this.checkBoxBreaklines.Checked = true;
      this.checkBoxInlets.Checked = true;
      this.checkBoxMeasures.Checked = true;
      this.checkBox2DGroundtypeAreas.Checked = true;
      this.textBoxModelDefinitionName.Text = Resources.DEFAULT_MODEL_DEFINITION_NAME;

      m_exportManager = exportManager;
    }

    /// <summary>
    /// All six flags and the name are written to the manager before DialogResult is set. The name
    /// text is passed on unchecked, so an empty box gives an empty name.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
    {
      m_exportManager.UseBuildings = checkBoxBuildings.Checked;
      m_exportManager.UseBreaklines = checkBoxBreaklines.Checked;
      m_exportManager.Use2DGroundtypeAreas = checkBox2DGroundtypeAreas.Checked;
      m_exportManager.UseStreetInlets = checkBoxInlets.Checked;
      m_exportManager.UseMeasures = checkBoxMeasures.Checked;
      m_exportManager.Use2DHystemAreas = this.chkHystem2D.Checked;
      m_exportManager.ModelDefinitionName = textBoxModelDefinitionName.Text;

      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// The manager is not touched, so callers should read its settings only after an OK result.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    private void btnHelp_Click(object sender, EventArgs e)
    {
      ShowHelp();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportModelDefinitionDialog));
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.checkBoxBuildings = new System.Windows.Forms.CheckBox();
      this.checkBoxBreaklines = new System.Windows.Forms.CheckBox();
      this.checkBox2DGroundtypeAreas = new System.Windows.Forms.CheckBox();
      this.checkBoxInlets = new System.Windows.Forms.CheckBox();
      this.checkBoxMeasures = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this.textBoxModelDefinitionName = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.btnHelp = new System.Windows.Forms.Button();
      this.chkHystem2D = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.Name = "btnOk";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // checkBoxBuildings
      // 
      resources.ApplyResources(this.checkBoxBuildings, "checkBoxBuildings");
      this.checkBoxBuildings.Name = "checkBoxBuildings";
      this.checkBoxBuildings.UseVisualStyleBackColor = true;
      // 
      // checkBoxBreaklines
      // 
      resources.ApplyResources(this.checkBoxBreaklines, "checkBoxBreaklines");
      this.checkBoxBreaklines.Name = "checkBoxBreaklines";
      this.checkBoxBreaklines.UseVisualStyleBackColor = true;
      // 
      // checkBox2DGroundtypeAreas
      // 
      resources.ApplyResources(this.checkBox2DGroundtypeAreas, "checkBox2DGroundtypeAreas");
      this.checkBox2DGroundtypeAreas.Name = "checkBox2DGroundtypeAreas";
      this.checkBox2DGroundtypeAreas.UseVisualStyleBackColor = true;
      // 
      // checkBoxInlets
      // 
      resources.ApplyResources(this.checkBoxInlets, "checkBoxInlets");
      this.checkBoxInlets.Name = "checkBoxInlets";
      this.checkBoxInlets.UseVisualStyleBackColor = true;
      // 
      // checkBoxMeasures
      // 
      resources.ApplyResources(this.checkBoxMeasures, "checkBoxMeasures");
      this.checkBoxMeasures.Name = "checkBoxMeasures";
      this.checkBoxMeasures.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // textBoxModelDefinitionName
      // 
      resources.ApplyResources(this.textBoxModelDefinitionName, "textBoxModelDefinitionName");
      this.textBoxModelDefinitionName.Name = "textBoxModelDefinitionName";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // btnHelp
      // 
      this.btnHelp.CausesValidation = false;
      resources.ApplyResources(this.btnHelp, "btnHelp");
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.UseVisualStyleBackColor = true;
      this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
      // 
      // chkHystem2D
      // 
      resources.ApplyResources(this.chkHystem2D, "chkHystem2D");
      this.chkHystem2D.Name = "chkHystem2D";
      this.chkHystem2D.UseVisualStyleBackColor = true;
      // 
      // ExportModelDefinitionDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.chkHystem2D);
      this.Controls.Add(this.btnHelp);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.textBoxModelDefinitionName);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.checkBoxMeasures);
      this.Controls.Add(this.checkBoxInlets);
      this.Controls.Add(this.checkBox2DGroundtypeAreas);
      this.Controls.Add(this.checkBoxBreaklines);
      this.Controls.Add(this.checkBoxBuildings);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Name = "ExportModelDefinitionDialog";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    private Label label1;
    private TextBox textBoxModelDefinitionName;
    private Label label2;
    private Button btnHelp;
    private CheckBox chkHystem2D;
  }
}
