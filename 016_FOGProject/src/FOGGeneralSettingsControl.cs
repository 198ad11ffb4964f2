/*
 * Displays one UserSettingsData object as a read-only page. The constructor disables the workspace
 * checkbox and both mode radio buttons and hides the folders and workspace groups. OnLoad copies
 * the user name, workspace flag, modes and three paths from the data object into the controls.
 * Nothing here writes edits back to the data object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Project.Settings.Manager;
using Fog.Application.Settings;

namespace FOG.Project
{
  internal partial class FOGGeneralSettingsControl : UserControl
  {
    /// <summary>
    /// The same instance held by the owning logon settings object, so it shows whatever that object
    /// last initialized.
    /// </summary>
    private readonly FogLogonSettings.UserSettingsData m_userSetting;

    private IContainer components;
    private CheckBox chbWorkspace;
    private GroupBox grbFolders;
    private Label lblServer;
    private Label lblExternal;
    private Label lblMyPC;
    private Label lblUsername;
    private Label lblWorkspace;
    private RadioButton rbtSingleUser;
    private RadioButton rbtMultiUser;
    private TextBox txtUserName;
    private TextBox txtServerPath;
    private TextBox txtExternalPath;
    private TextBox txtMyPCPath;
    private FolderBrowserDialog folderBrowserDialog;
    private GroupBox grbWorkspace;

    public FOGGeneralSettingsControl(FogLogonSettings.UserSettingsData userSetting)
    {
      InitializeComponent();
      m_userSetting = userSetting;
      rbtMultiUser.Enabled = false;
      rbtSingleUser.Enabled = false;
      chbWorkspace.Enabled = false;
      grbFolders.Hide();
      grbWorkspace.Hide();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Values are copied once, when the control loads; later changes to the data object do not
      // appear in the controls.
      txtUserName.Text = m_userSetting.Name;
      chbWorkspace.Checked = m_userSetting.IsWorkspace;
      rbtSingleUser.Checked = m_userSetting.IsSingleUserMode;
      rbtMultiUser.Checked = m_userSetting.IsMultiUserMode;
      txtMyPCPath.Text = m_userSetting.MyPcPath;
      txtExternalPath.Text = m_userSetting.ExternalPath;
      txtServerPath.Text = m_userSetting.ServerPath;
    }
    #region Overrides of UserControl

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(FOGGeneralSettingsControl));
      chbWorkspace = new CheckBox();
      grbFolders = new GroupBox();
      lblMyPC = new Label();
      txtMyPCPath = new TextBox();
      lblExternal = new Label();
      txtExternalPath = new TextBox();
      lblServer = new Label();
      txtServerPath = new TextBox();
      lblUsername = new Label();
      lblWorkspace = new Label();
      rbtSingleUser = new RadioButton();
      rbtMultiUser = new RadioButton();
      txtUserName = new TextBox();
      folderBrowserDialog = new FolderBrowserDialog();
      grbWorkspace = new GroupBox();
      grbFolders.SuspendLayout();
      grbWorkspace.SuspendLayout();
      SuspendLayout();
      // 
      // chbWorkspace
      // 
      resources.ApplyResources(chbWorkspace, "chbWorkspace");
      chbWorkspace.Name = "chbWorkspace";
      chbWorkspace.UseVisualStyleBackColor = true;
      // 
      // grbFolders
      // 
      resources.ApplyResources(grbFolders, "grbFolders");
      grbFolders.Controls.Add(lblMyPC);
      grbFolders.Controls.Add(txtMyPCPath);
      grbFolders.Controls.Add(lblExternal);
      grbFolders.Controls.Add(txtExternalPath);
      grbFolders.Controls.Add(lblServer);
      grbFolders.Controls.Add(txtServerPath);
      grbFolders.Name = "grbFolders";
      grbFolders.TabStop = false;
      // 
      // lblMyPC
      // 
      resources.ApplyResources(lblMyPC, "lblMyPC");
      lblMyPC.Name = "lblMyPC";
      // 
      // txtMyPCPath
      // 
      resources.ApplyResources(txtMyPCPath, "txtMyPCPath");
      txtMyPCPath.Name = "txtMyPCPath";
      txtMyPCPath.ReadOnly = true;
      // 
      // lblExternal
      // 
      resources.ApplyResources(lblExternal, "lblExternal");
      lblExternal.Name = "lblExternal";
      // 
      // txtExternalPath
      // 
      resources.ApplyResources(txtExternalPath, "txtExternalPath");
      txtExternalPath.Name = "txtExternalPath";
      txtExternalPath.ReadOnly = true;
      // 
      // lblServer
      // 
      resources.ApplyResources(lblServer, "lblServer");
      lblServer.Name = "lblServer";
      // 
      // txtServerPath
      // 
      resources.ApplyResources(txtServerPath, "txtServerPath");
      txtServerPath.Name = "txtServerPath";
      txtServerPath.ReadOnly = true;
      // 
      // lblUsername
      // 
      resources.ApplyResources(lblUsername, "lblUsername");
      lblUsername.Name = "lblUsername";
      // 
      // lblWorkspace
      // 
      resources.ApplyResources(lblWorkspace, "lblWorkspace");
      lblWorkspace.Name = "lblWorkspace";
      // 
      // rbtSingleUser
      // 
      resources.ApplyResources(rbtSingleUser, "rbtSingleUser");
      rbtSingleUser.Name = "rbtSingleUser";
      rbtSingleUser.TabStop = true;
      rbtSingleUser.UseVisualStyleBackColor = true;
      // 
      // rbtMultiUser
      // 
      resources.ApplyResources(rbtMultiUser, "rbtMultiUser");
      rbtMultiUser.Name = "rbtMultiUser";
      rbtMultiUser.TabStop = true;
      rbtMultiUser.UseVisualStyleBackColor = true;
      // 
      // txtUserName
      // 
      resources.ApplyResources(txtUserName, "txtUserName");
      txtUserName.Name = "txtUserName";
      txtUserName.ReadOnly = true;
      // 
      // folderBrowserDialog
      // 
      resources.ApplyResources(folderBrowserDialog, "folderBrowserDialog");
      // 
      // grbWorkspace
      // 
      resources.ApplyResources(grbWorkspace, "grbWorkspace");
      grbWorkspace.Controls.Add(rbtSingleUser);
      grbWorkspace.Controls.Add(rbtMultiUser);
      grbWorkspace.Controls.Add(chbWorkspace);
      grbWorkspace.Controls.Add(lblWorkspace);
      grbWorkspace.Name = "grbWorkspace";
      grbWorkspace.TabStop = false;
      // 
      // FOGGeneralSettingsControl
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Inherit;
      Controls.Add(grbWorkspace);
      Controls.Add(lblUsername);
      Controls.Add(txtUserName);
      Controls.Add(grbFolders);
      Name = "FOGGeneralSettingsControl";
      grbFolders.ResumeLayout(false);
      grbFolders.PerformLayout();
      grbWorkspace.ResumeLayout(false);
      grbWorkspace.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
