/*
 * Lets the user choose a city folder, a model catalogue folder under it and a model name. It shows
 * the combined full path and enables OK only when no local or server project already uses that
 * name. Load fills the city list, then the catalogues of the selected city, then the name from the
 * current project's metadata, then the path. Every name edit and combo change goes through
 * modelNameEditBox_TextChanged, which re-runs all checks. After OK, NewProjectPath holds the path
 * text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;
using FOG.Common.Properties;
namespace FOG.Project
{
  internal class RenameProjectDialog : StandardApplicationDialog
  {                  
    private IFOGFileSystem m_fileSystem;
    private ICalveNiaRepository m_repository;
    private String m_NoValueText = Resources.NO_VALUE;
    /// <summary>
    /// Both existence flags start true, so OK stays disabled until a name check finds the path free
    /// both locally and on the server.
    /// </summary>
    private Boolean m_myPCProjectExists = true;
    private Boolean m_serverProjectExists = true;
    private String m_newProjectPath;

    #region Properties

    public String NewProjectPath
    {
      get { return m_newProjectPath; } 
    }

    #endregion
    
    public RenameProjectDialog(ICalveNiaRepository repository)
    {
      InitializeComponent();
      m_repository = repository;
      // The repository's configuration manager builds the file system used for all folder lookups.
      m_fileSystem = new FogWorkspaceFileSystem(m_repository.ConfigurationManager);
    }

    private Boolean EqualValues(String fogName, String controlValue)
    {
      try
      {
        String metadataValue = m_repository.CurrentProject.Metadata.GetStringValueOrEmpty(fogName);
        return (metadataValue == controlValue);
      }
      catch(Exception) 
      { 
        return false;
      }
    }

    //инициализация comboBox со списком городов
    private void LoadCityCombo()
    {
      try
      {
        cityComboBox.Items.Clear();

        DirectoryInfo[] cityArray = m_fileSystem.GetAllCityFolders(m_repository.WorkspaceDir.FullName);
        cityComboBox.Items.AddRange(cityArray);

        //загружаем данные для согласования
        String cityName = m_repository.CurrentProject.Metadata.CityCatalogue;
        // Selects the first city folder whose name equals the project's CityCatalogue; setting
        // SelectedItem raises SelectedIndexChanged, which re-runs the name check.
        foreach (DirectoryInfo folderInfo in cityArray)
        {
          if (folderInfo.Name == cityName.ToString())
          {
            cityComboBox.SelectedItem = folderInfo;
            break;
          }
        }
      }
      catch (Exception) 
      {
        cityComboBox.Items.Clear();
      }
    }
    //инициализация comboBox со списком каталогов моделей
    private void LoadModelCatalogueCombo()
    {
      try
      {
        modelCatalogueComboBox.Items.Clear();
        // Catalogues are read only for the city selected at this point; a later city change
        // re-runs the name check but does not refill this list.
        DirectoryInfo[] cityArray = m_fileSystem.GetAllModelCatalogueFolders((DirectoryInfo)cityComboBox.SelectedItem);

        if (cityArray != null)
          modelCatalogueComboBox.Items.AddRange(cityArray);

        //загружаем данные для согласования
        String modelCatalogue = m_repository.CurrentProject.Metadata.ModelCatalogue;
        foreach (DirectoryInfo folderInfo in cityArray)
        {
          if (folderInfo.Name == modelCatalogue.ToString())
          {
            modelCatalogueComboBox.SelectedItem = folderInfo;
            break;
          }
        }
      }
      catch (Exception) 
      {
        modelCatalogueComboBox.Items.Clear();
      }
    }

    private void LoadModelNameEditBox()
    {
      try
      {
        modelNameEditBox.Text = m_repository.CurrentProject.Metadata.ModelName;
      }
      catch (Exception) { }
    }

    private void UpdateModelFullPathEditBox()
    {
      try
      {
        // The path is the catalogue folder plus the name, so catalogue X:\ws\City\Models and name
        // Bridge give X:\ws\City\Models\Bridge. With no catalogue selected, the cast yields null
        // and the catch shows the no-value text.
        modelFullPathEditBox.Text = Path.Combine(((DirectoryInfo)modelCatalogueComboBox.SelectedItem).FullName, modelNameEditBox.Text);
        UpdateOKButtonStatus();
      }
      catch (Exception)
      {
        modelFullPathEditBox.Text = m_NoValueText;
      }
    }

   
    /// <summary>
    /// OK needs a non-empty name, a selected catalogue and both existence flags false. The call
    /// from UpdateModelFullPathEditBox sees the previous flags; the final call in
    /// modelNameEditBox_TextChanged applies the fresh ones.
    /// </summary>
    private void UpdateOKButtonStatus()
    {
      okButton.Enabled = (modelNameEditBox.Text.Length > 0) && (modelCatalogueComboBox.SelectedItem != null) && (!m_serverProjectExists) && (!m_myPCProjectExists);
    }
    /// <summary>
    /// The steps run in this order: validate the characters, rebuild the path, recompute both
    /// existence flags, then update the colour, the tooltip and OK.
    /// </summary>
    private void modelNameEditBox_TextChanged(object sender, EventArgs e)
    {
      DirectoryInfo testDirInfo = null;

      // Если есть текст - проверим его на предмет наличия недопустимых символов
      if (modelNameEditBox.TextLength > 0)
      {
          // Undo restores the text from before the bad edit: typing an invalid character after abc
          // brings back abc. ClearUndo in the valid branch makes each accepted text the point that
          // Undo returns to.
          if (!FileSystemContext.Default.IsFileNameValid(modelNameEditBox.Text))
          {
              // текст уже изменен, отменим это изменение
              modelNameEditBox.Undo();
              // Покажем сообщение об ошибке
              ShowTooltip(modelNameEditBox, Resources.WRONG_CHAR_TEXT);
              return;
          }
          else
          {
              // Скрываем сообщения об ошибках
              ShowTooltip(modelNameEditBox, null);
              // Очищаем историю 
              // чтобы Undo не отменила следующие изиенения
              modelNameEditBox.ClearUndo();
          }
      }
      
      UpdateModelFullPathEditBox();

      try
      {
        //проверяем есть ли в базе данных проект с таким же именем
        if (modelNameEditBox.Text.Length > 0)
        {
          // The local check tests the folder at the displayed full path; the server check is given
          // the current project and only the model name.
          testDirInfo = new DirectoryInfo(modelFullPathEditBox.Text);

          m_myPCProjectExists = m_fileSystem.IsProjectDirectoryStructureConsistent(testDirInfo);
          m_serverProjectExists = m_repository.ServerRepository.ContainsByTheSamePath(m_repository.CurrentProject, modelNameEditBox.Text);
        }
        else
        {
          m_myPCProjectExists = m_serverProjectExists = false;
        }
      }
      catch (Exception)
      {
        // A failure in either check leaves the name unchecked, so both flags are set and OK
        // stays disabled.
        m_myPCProjectExists = true;
        m_serverProjectExists = true;
      }
      
      //информирования пользователя (подсказки и закраска)
      if (m_myPCProjectExists && m_serverProjectExists)
      {
        // Yellow marks a name already in use, and the tooltip says whether the local side, the
        // server side or both hold it.
        modelNameEditBox.BackColor = Color.Yellow;
        ShowTooltip(modelNameEditBox, Resources.SERVER_AND_LOCAL_PROJECTS_WITH_THIS_NAME_EXIST);
      }
      else if (m_myPCProjectExists)
      {
        modelNameEditBox.BackColor = Color.Yellow;
        ShowTooltip(modelNameEditBox, Resources.LOCAL_PROJECT_ALREADY_EXISTS);
      }
      else if (m_serverProjectExists)
      {
        modelNameEditBox.BackColor = Color.Yellow;
        ShowTooltip(modelNameEditBox, Resources.SERVER_NAME_EXISTS);
      }
      else
      {
        modelNameEditBox.BackColor = Color.Empty;
        ShowTooltip(modelNameEditBox, null);
      }

      UpdateOKButtonStatus();
    }

    /// <summary>
    /// The order matters: the catalogue list needs the selected city, and the path needs both the
    /// catalogue and the name.
    /// </summary>
    private void RenameProjectDialog_Load(object sender, EventArgs e)
    {
      LoadCityCombo();
      LoadModelCatalogueCombo();
      LoadModelNameEditBox();
      UpdateModelFullPathEditBox();
    }

    private void okButton_Click(object sender, EventArgs e)
    {
      // The button's DialogResult of OK closes the dialog once this handler has stored the path.
      m_newProjectPath = modelFullPathEditBox.Text;
    }

    private void cityComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        modelNameEditBox_TextChanged(modelNameEditBox, EventArgs.Empty);
    }

    private void modelCatalogueComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        modelNameEditBox_TextChanged(modelNameEditBox, EventArgs.Empty);
    }
    /// <summary>
    /// A null or empty message clears and hides the tooltip. Otherwise the tooltip appears just
    /// below the box, using the box height as the y offset. Any exception is ignored.
    /// </summary>
    private void ShowTooltip(TextBox textBox, String message)
    {
      try
      {
        if (String.IsNullOrEmpty(message))
        {
          toolTip.SetToolTip(textBox, String.Empty);
          toolTip.Hide(textBox);
        }
        else
        {
          Point showLocation = new Point(0, textBox.Height);
          toolTip.Show(message, textBox, showLocation);
        }
      }
      catch (Exception)
      {
      }
    }

    #region Windows Forms Designer generated code

    private IContainer components = null;
    private System.Windows.Forms.ComboBox cityComboBox;
    private System.Windows.Forms.Label cityLabel;
    private System.Windows.Forms.GroupBox projectGroupBox;
    private System.Windows.Forms.Label projectFullpathLabel;
    private System.Windows.Forms.TextBox modelFullPathEditBox;
    private System.Windows.Forms.ComboBox modelCatalogueComboBox;
    private System.Windows.Forms.Label modelNameLabel;
    private System.Windows.Forms.Label modelCatalogueLabel;
    private System.Windows.Forms.TextBox modelNameEditBox;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Label label1;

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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOG.Project.RenameProjectDialog));
      this.cityComboBox = new System.Windows.Forms.ComboBox();
      this.cityLabel = new System.Windows.Forms.Label();
      this.projectGroupBox = new System.Windows.Forms.GroupBox();
      this.projectFullpathLabel = new System.Windows.Forms.Label();
      this.modelFullPathEditBox = new System.Windows.Forms.TextBox();
      this.modelCatalogueComboBox = new System.Windows.Forms.ComboBox();
      this.modelNameLabel = new System.Windows.Forms.Label();
      this.modelCatalogueLabel = new System.Windows.Forms.Label();
      this.modelNameEditBox = new System.Windows.Forms.TextBox();
      this.cancelButton = new System.Windows.Forms.Button();
      this.okButton = new System.Windows.Forms.Button();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.label1 = new System.Windows.Forms.Label();
      this.projectGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // cityComboBox
      // 
      resources.ApplyResources(this.cityComboBox, "cityComboBox");
      this.cityComboBox.BackgroundImage = null;
      this.cityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cityComboBox.Font = null;
      this.cityComboBox.FormattingEnabled = true;
      this.cityComboBox.Name = "cityComboBox";
      this.toolTip.SetToolTip(this.cityComboBox, resources.GetString("cityComboBox.ToolTip"));
      this.cityComboBox.SelectedIndexChanged += new System.EventHandler(this.cityComboBox_SelectedIndexChanged);
      // 
      // cityLabel
      // 
      resources.ApplyResources(this.cityLabel, "cityLabel");
      this.cityLabel.Font = null;
      this.cityLabel.Name = "cityLabel";
      this.toolTip.SetToolTip(this.cityLabel, resources.GetString("cityLabel.ToolTip"));
      // 
      // projectGroupBox
      // 
      resources.ApplyResources(this.projectGroupBox, "projectGroupBox");
      this.projectGroupBox.BackgroundImage = null;
      this.projectGroupBox.Controls.Add(this.projectFullpathLabel);
      this.projectGroupBox.Controls.Add(this.modelFullPathEditBox);
      this.projectGroupBox.Controls.Add(this.modelCatalogueComboBox);
      this.projectGroupBox.Controls.Add(this.modelNameLabel);
      this.projectGroupBox.Controls.Add(this.modelCatalogueLabel);
      this.projectGroupBox.Controls.Add(this.modelNameEditBox);
      this.projectGroupBox.Font = null;
      this.projectGroupBox.Name = "projectGroupBox";
      this.projectGroupBox.TabStop = false;
      this.toolTip.SetToolTip(this.projectGroupBox, resources.GetString("projectGroupBox.ToolTip"));
      // 
      // projectFullpathLabel
      // 
      resources.ApplyResources(this.projectFullpathLabel, "projectFullpathLabel");
      this.projectFullpathLabel.Name = "projectFullpathLabel";
      this.toolTip.SetToolTip(this.projectFullpathLabel, resources.GetString("projectFullpathLabel.ToolTip"));
      // 
      // modelFullPathEditBox
      // 
      resources.ApplyResources(this.modelFullPathEditBox, "modelFullPathEditBox");
      this.modelFullPathEditBox.BackgroundImage = null;
      this.modelFullPathEditBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.modelFullPathEditBox.Font = null;
      this.modelFullPathEditBox.Name = "modelFullPathEditBox";
      this.modelFullPathEditBox.ReadOnly = true;
      this.toolTip.SetToolTip(this.modelFullPathEditBox, resources.GetString("modelFullPathEditBox.ToolTip"));
      // 
      // modelCatalogueComboBox
      // 
      resources.ApplyResources(this.modelCatalogueComboBox, "modelCatalogueComboBox");
      this.modelCatalogueComboBox.BackgroundImage = null;
      this.modelCatalogueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.modelCatalogueComboBox.Font = null;
      this.modelCatalogueComboBox.FormattingEnabled = true;
      this.modelCatalogueComboBox.Name = "modelCatalogueComboBox";
      this.toolTip.SetToolTip(this.modelCatalogueComboBox, resources.GetString("modelCatalogueComboBox.ToolTip"));
      this.modelCatalogueComboBox.SelectedIndexChanged += new System.EventHandler(this.modelCatalogueComboBox_SelectedIndexChanged);
      // 
      // modelNameLabel
      // 
      resources.ApplyResources(this.modelNameLabel, "modelNameLabel");
      this.modelNameLabel.Font = null;
      this.modelNameLabel.Name = "modelNameLabel";
      this.toolTip.SetToolTip(this.modelNameLabel, resources.GetString("modelNameLabel.ToolTip"));
      // 
      // modelCatalogueLabel
      // 
      resources.ApplyResources(this.modelCatalogueLabel, "modelCatalogueLabel");
      this.modelCatalogueLabel.Font = null;
      this.modelCatalogueLabel.Name = "modelCatalogueLabel";
      this.toolTip.SetToolTip(this.modelCatalogueLabel, resources.GetString("modelCatalogueLabel.ToolTip"));
      // 
      // modelNameEditBox
      // 
      resources.ApplyResources(this.modelNameEditBox, "modelNameEditBox");
      this.modelNameEditBox.BackgroundImage = null;
      this.modelNameEditBox.Font = null;
      this.modelNameEditBox.Name = "modelNameEditBox";
      this.toolTip.SetToolTip(this.modelNameEditBox, resources.GetString("modelNameEditBox.ToolTip"));
      this.modelNameEditBox.TextChanged += new System.EventHandler(this.modelNameEditBox_TextChanged);
      // 
      // cancelButton
      // 
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.BackgroundImage = null;
      this.cancelButton.CausesValidation = false;
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Font = null;
      this.cancelButton.Name = "cancelButton";
      this.toolTip.SetToolTip(this.cancelButton, resources.GetString("cancelButton.ToolTip"));
      this.cancelButton.UseVisualStyleBackColor = true;
      // 
      // okButton
      // 
      resources.ApplyResources(this.okButton, "okButton");
      this.okButton.BackgroundImage = null;
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Font = null;
      this.okButton.Name = "okButton";
      this.toolTip.SetToolTip(this.okButton, resources.GetString("okButton.ToolTip"));
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
      this.label1.Name = "label1";
      this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
      // 
      // RenameProjectDialog
      // 
      this.AcceptButton = this.okButton;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      resources.ApplyResources(this, "$this");
      this.BackgroundImage = null;
      this.CancelButton = this.cancelButton;
      this.Controls.Add(this.label1);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.cityComboBox);
      this.Controls.Add(this.cityLabel);
      this.Controls.Add(this.projectGroupBox);
      this.Font = null;
      this.Name = "RenameProjectDialog";
      this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.Load += new System.EventHandler(this.RenameProjectDialog_Load);
      this.projectGroupBox.ResumeLayout(false);
      this.projectGroupBox.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
