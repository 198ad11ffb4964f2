/*
 * Shows a tree of settings pages next to a panel that hosts the control of the selected page. The
 * constructor copies the settings list. OnLoad builds one tree node per non-null setting,
 * recursing into sub-settings, and keeps the setting in the node's Tag. Selecting a node swaps the
 * matching control into the placeholder panel. OK and Cancel only set DialogResult and close; the
 * dialog applies no values itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FOG.Common.Properties;
using Fog.Application;
using FOG.Interfaces;

namespace FOG.Project
{
    public class CalveNiaSettingsDialog : StandardApplicationDialog
  {
    private readonly List<IFogSettings> m_settings;

    private IContainer components;
    private TreeView trvSettings;
    private Label lblBevel;
    private Button btnCancel;
    private Button btnOK;
    private Panel pnlPlaceHolder;
    private Button btnHelp;

    public CalveNiaSettingsDialog(IEnumerable<IFogSettings> settings)
    {
      InitializeComponent();
      Text = string.Format(Resources.OPTIONS_DIALOG_NAME_TEMPLATE, AbstractApplicationDescription.ApplicationName);
      m_settings = new List<IFogSettings>(settings);
      trvSettings.BeforeSelect += trvSettings_BeforeSelect;
      DialogHelpCode = FogHelpCodes.Settings;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void btnHelp_Click(object sender, EventArgs e)
    {
      ShowHelp();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      
      trvSettings.BeginUpdate();
      PopulateTreeeView(trvSettings.Nodes, m_settings);
      trvSettings.EndUpdate();
    }

    protected override void Dispose(bool disposing)
    {
      if (!IsDisposed)
      {
        if (disposing && (components != null))
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void trvSettings_BeforeSelect(object sender, TreeViewCancelEventArgs e)
    {
      IFogSettings item = (IFogSettings) e.Node.Tag;
      item.Initialize();

      Control control;
      // When a node has no control of its own, walk down through the first sub-setting,
      // initializing each, until one supplies a control or the chain ends. For example, a group
      // node whose first child has a page shows that child's page.
      while ((control = item.Control) == null && item.HasSubSettings && (item = item.SubSettings.First()) != null)
      {
        item.Initialize();
        control = item.Control;
      }

      if (control != null)
      {
        control.Dock = DockStyle.Fill;
        // Selecting a node whose control is already displayed leaves the panel untouched, so it is
        // not cleared and re-added.
        if (pnlPlaceHolder.HasChildren && Equals(pnlPlaceHolder.Controls[0], control))
        {
          return;
        }
      }
      pnlPlaceHolder.SuspendLayout();
      pnlPlaceHolder.Controls.Clear();
      if (control != null)
      {
        pnlPlaceHolder.Controls.Add(control);
        // Only the location is reset to the panel's origin; width and height are passed back
        // unchanged.
        control.SetBounds(0, 0, control.Width, control.Height, BoundsSpecified.Location);
      }
      pnlPlaceHolder.ResumeLayout(false);
      pnlPlaceHolder.PerformLayout();
    }

    private void PopulateTreeeView(TreeNodeCollection nodes, IEnumerable<IFogSettings> children)
    {
      if (children != null)
      {
        foreach (IFogSettings setting in children)
        {
          if (setting != null)
          {
            TreeNode node = nodes.Add(setting.DisplayName);
            node.Tag = setting;
            if (setting.HasSubSettings)
            {
              PopulateTreeeView(node.Nodes, setting.SubSettings);
            }
          }
        }
      }
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(CalveNiaSettingsDialog));
      trvSettings = new TreeView();
      lblBevel = new Label();
      btnCancel = new Button();
      btnOK = new Button();
      pnlPlaceHolder = new Panel();
      btnHelp = new Button();
      SuspendLayout();
      // 
      // trvSettings
      // 
      resources.ApplyResources(trvSettings, "trvSettings");
      trvSettings.HideSelection = false;
      trvSettings.Name = "trvSettings";
      // 
      // lblBevel
      // 
      resources.ApplyResources(lblBevel, "lblBevel");
      lblBevel.BorderStyle = BorderStyle.Fixed3D;
      lblBevel.Name = "lblBevel";
      // 
      // btnCancel
      // 
      resources.ApplyResources(btnCancel, "btnCancel");
      btnCancel.CausesValidation = false;
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Name = "btnCancel";
      btnCancel.UseVisualStyleBackColor = true;
      btnCancel.Click += btnCancel_Click;
      // 
      // btnOK
      // 
      resources.ApplyResources(btnOK, "btnOK");
      btnOK.DialogResult = DialogResult.OK;
      btnOK.Name = "btnOK";
      btnOK.UseVisualStyleBackColor = true;
      btnOK.Click += btnOK_Click;
      // 
      // pnlPlaceHolder
      // 
      resources.ApplyResources(pnlPlaceHolder, "pnlPlaceHolder");
      pnlPlaceHolder.Name = "pnlPlaceHolder";
      // 
      // btnHelp
      // 
      resources.ApplyResources(btnHelp, "btnHelp");
      btnHelp.Name = "btnHelp";
      btnHelp.UseVisualStyleBackColor = true;
      btnHelp.Click += btnHelp_Click;
      // 
      // CalveNiaSettingsDialog
      // 
      AcceptButton = btnOK;
      AutoScaleMode = AutoScaleMode.Inherit;
      CancelButton = btnCancel;
      resources.ApplyResources(this, "$this");
      Controls.Add(btnHelp);
      Controls.Add(trvSettings);
      Controls.Add(pnlPlaceHolder);
      Controls.Add(lblBevel);
      Controls.Add(btnOK);
      Controls.Add(btnCancel);
      Name = "CalveNiaSettingsDialog";
      ShowIcon = true;
      SizeGripStyle = SizeGripStyle.Show;
      ResumeLayout(false);
    }
  }
}
