/*
 * Edits the current project's metadata and its site and computation data folders, then writes the
 * result back and appends an entry to the project's diary file. The constructor fills every
 * control from the current project's metadata in a fixed order, because the selected city feeds
 * the model catalogue and both store combos. Site and computation data each use the same cascade:
 * the store picks a base directory, which lists catalogues, then sub-catalogues, then name
 * folders, and each Reload method clears its combo and calls the level below it. The name step
 * sets flags that record whether the chosen folder already holds consistent data or must be
 * created. On OK, AcceptFolderChanges writes the folder metadata and creates any new folders, and
 * the file system's directory creations are then accepted or undone; Cancel undoes them.
 */
using System;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Project.ProjectManagement;
using Application = System.Windows.Forms.Application;

namespace FOG.Project
{
  /// <summary>
  /// Runs in two modes, chosen by the repository's IsWorkspace flag and mirrored in
  /// useWorkspaceCheckBox: workspace mode builds paths from the store and catalogue combos, and
  /// standalone mode takes folders from the browse buttons and keeps them in the m_standalone
  /// fields.
  /// </summary>
  internal class EditProjectDialog : StandardApplicationDialog
  {
    /// <summary>
    /// The three store names are compared with the Value of the selected domain entry, not with its
    /// Alias, in LoadStoreCombo and in the store SelectedIndexChanged handlers.
    /// </summary>
    private const string SERVER_TEXT = "Server";
    private const string EXTERNAL_TEXT = "External";
    private const string MY_PC_TEXT = "My PC";
    /// <summary>
    /// Resource names of the enabled and disabled add icons, chosen by the add buttons'
    /// EnabledChanged handlers.
    /// </summary>
    private const string ENABLED_ADD_ICON_PATH = "FOG.Project.ProjectManagement.Dialogs.res.add.ico";
    private const string DISABLED_ADD_ICON_PATH = "FOG.Project.ProjectManagement.Dialogs.res.addDisabled.ico";

    /// <summary>
    /// Lists, creates and checks folders, and its AcceptDirectoryCreation and UndoDirectoryCreation
    /// are called on OK and Cancel; it is built once per dialog from the configuration manager.
    /// </summary>
    private readonly IFOGFileSystem m_fileSytem;
    private readonly ICalveNiaRepository m_repository;
    private readonly IFogConfigurationManager m_configManager;
    private readonly ICalveNia m_currentProject;
    /// <summary>
    /// Placeholder shown in the path boxes and written to the diary for missing values; the name
    /// TextChanged handlers compare against it to tell that no path is set.
    /// </summary>
    private readonly string m_noValueText = FOG.Common.Properties.Resources.NO_VALUE;

    /// <summary>
    /// True when the chosen site folder is not consistent and differs from the saved "Site Path";
    /// set by siteNameComboBox_TextChanged and siteSelectPathButton_Click, and AcceptFolderChanges
    /// creates the folder when it is set.
    /// </summary>
    private bool m_isNewSiteData = false;
    private bool m_isNewComputationData = false;
    /// <summary>
    /// True when the chosen site folder passes IsSiteFolderConsistent; together with
    /// m_isNewSiteData it decides whether the site metadata is written or cleared on OK.
    /// </summary>
    private bool m_siteDataExists = false;
    private bool m_computationDataExists = false;

    /// <summary>
    /// Base directories for the site and computation catalogue lists, set by the store
    /// SelectedIndexChanged handlers and null when the store can't be resolved.
    /// </summary>
    private DirectoryInfo m_siteStoreDir = null;
    /// <summary>
    /// Folders picked or loaded in standalone mode; they stay null when the saved path fails the
    /// consistency check.
    /// </summary>
    private DirectoryInfo m_standaloneSiteDir = null;
    private DirectoryInfo m_computationStoreDir = null;
    private DirectoryInfo m_standaloneComputationDir = null;
    /// <summary>
    /// Set only by AcceptFolderChanges when it creates a folder, so NewSiteDir and
    /// NewComputationDir are null unless OK made new data.
    /// </summary>
    private DirectoryInfo m_newSiteDir = null;
    private DirectoryInfo m_newComputationDir = null;


    public EditProjectDialog(ICalveNiaRepository projectRepository)
    : base()
    {
      // Must run first: every loader below reads or writes controls that InitializeComponent
      // creates.
      InitializeComponent();
      m_repository = projectRepository;
      m_configManager = m_repository.ConfigurationManager;
      m_currentProject = m_repository.CurrentProject;
      m_fileSytem = new FogWorkspaceFileSystem(m_configManager);

      // Setting Checked raises CheckedChanged only when the value changes, and the box starts
      // unchecked; the direct call keeps the browse buttons' visibility right when IsWorkspace is
      // false and no event fires.
      this.useWorkspaceCheckBox.Checked = projectRepository.IsWorkspace;
      this.useWorkspaceCheckBox_CheckedChanged(this.useWorkspaceCheckBox, EventArgs.Empty);
      // The order matters: LoadCityCombo runs before LoadModelCatalogueCombo and the store
      // loaders, which read cityComboBox.SelectedItem, and each store loader runs before its
      // catalogue reload so the store directory is set. A FogValidationException from
      // LoadCityCombo escapes and ends construction.
      this.LoadVersionCombo();
      this.LoadLastUpdate();
      this.LoadCheckouted();
      this.LoadEngineCombo();
      this.LoadLastUserName();
      this.LoadLastModified();
      this.LoadBaseGroupCombo();
      this.LoadScenarioGroupCombo();
      this.LoadCategoryCombo();
      this.LoadSkeletonCombo();
      this.LoadTypeCombo();
      this.LoadNetworkCombo();
      this.LoadPrefixEditBox();
      this.LoadCityCombo();
      this.LoadModelCatalogueCombo();
      this.LoadModelNameEditBox();
      this.LoadDescriptionMultiEditBox();
      this.LoadSiteStoreCombo();
      // The store loader already reached this reload through the store handler; calling it again
      // rebuilds the catalogue, sub-catalogue and name levels from the same m_siteStoreDir.
      this.ReloadSiteCatalogueComboBox();
      this.LoadComputationStoreCombo();
      this.ReloadComputationCatalogueComboBox();
      // Also sets the diary and highlight state only indirectly; EditProjectDialog_Shown
      // recomputes the site and computation flags once the form is visible.
      this.UpdateOkButtonStatus();
      this.DialogHelpCode = FogHelpCodes.EditProject_CreateNewProject_General;
    }

    /// <summary>
    /// Null unless OK created a new site folder.
    /// </summary>
    public DirectoryInfo NewSiteDir
    {
      get { return m_newSiteDir; }
    }

    /// <summary>
    /// Null unless OK created a new computation folder.
    /// </summary>
    public DirectoryInfo NewComputationDir
    {
      get { return m_newComputationDir; }
    }


    /// <summary>
    /// Collects the distinct values of one metadata field over every project in the repository,
    /// sorted with the default string comparer. Example: values "B", "A", "B", "" give ["", "A",
    /// "B"], the empty string first. Any exception returns null, which makes the callers' AddRange
    /// throw so they disable their combo.
    /// </summary>
    object[] GetValuesFromAllProjects(string fogName)
    {
      try
      {
        List<string> values = new List<string>();
        for (int i = 0; i < m_repository.ProjectsCount; ++i)
        {
          ICalveNia project = m_repository.GetProject(i);
          ICalveNiaMetadata metadata = project.Metadata;
          string currentValue = metadata.GetStringValueOrEmpty(fogName);
          // Duplicates are removed with exact, case-sensitive string equality, so "a" and "A" are
          // both kept.
          if (!values.Contains(currentValue))
          {
            values.Add(currentValue);
          }
        }

        if (values.Count > 0)
        {
          values.Sort();
        }
        return values.ToArray();
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Clears the combo and adds the entries of the named metadata domain of the current project;
    /// the items are IMetadataDomainEntry objects, which the Get and Set helpers below cast back. A
    /// null predicate keeps every entry.
    /// </summary>
    void FillComboboxWithDomain(ComboBox combo, string metadataFieldName, Predicate<IMetadataDomainEntry> includeEntry)
    {
      combo.Items.Clear();
      foreach (var entry in m_currentProject.Metadata.GetDomain(metadataFieldName))
      {
        if (includeEntry == null || includeEntry(entry))
        {
          combo.Items.Add(entry);
        }
      }
    }

    void FillComboboxWithDomain(ComboBox combo, string metadataFieldName)
    {
      FillComboboxWithDomain(combo, metadataFieldName, null);
    }

    /// <summary>
    /// Initialize combobox with the domain values 
    /// for metadata field having name "metadataFieldName"
    /// and set the selected item to the current project's
    /// metadata field's value for that field.
    /// Enable the combobox.
    /// </summary>
    void InitDomainComboboxWithCurrentProjectValue(ComboBox combo, string metadataFieldName)
    {
      // When no entry matches the saved value the combo keeps no selection, because the fill just
      // cleared it.
      var currentProjectVal = m_currentProject.Metadata.GetStringValueOrEmpty(metadataFieldName);
      SetDomainComboboxValue(combo, currentProjectVal);
      combo.Enabled = true;
    }

    /// <summary>
    /// Returns the entry's Value, the form stored in metadata; GetDomainComboboxAlias returns the
    /// Alias used in the diary. With nothing selected it returns an empty string, which
    /// okButton_Click then writes.
    /// </summary>
    string GetDomainComboboxValue(ComboBox combo)
    {
      if (combo.SelectedItem == null)
      {
        return "";
      }
      var selectedItemText = ((IMetadataDomainEntry)combo.SelectedItem).Value;
      return selectedItemText;
    }

    /// <summary>
    /// Selects the first item whose Value equals the given string exactly; with no match the
    /// selection is left as it was. Setting SelectedItem raises SelectedIndexChanged, so on a store
    /// combo this already starts the folder cascade.
    /// </summary>
    void SetDomainComboboxValue(ComboBox combo, string value)
    {
      foreach (var item in combo.Items)
      {
        var entry = (IMetadataDomainEntry)item;
        if (entry.Value == value)
        {
          combo.SelectedItem = entry;
          return;
        }
      }
    }

    string GetDomainComboboxAlias(ComboBox combo)
    {
      if (combo.SelectedItem == null)
      {
        return "";
      }
      var selectedItemText = ((IMetadataDomainEntry)combo.SelectedItem).Alias;
      return selectedItemText;
    }

    /// <summary>
    /// Fills a store combo from the "Computation Store" domain, used for both site and computation
    /// stores. External and Server entries are dropped when the repository directory is null or
    /// missing; other entries are kept. Example: with no server directory the combo lists every
    /// entry but Server. A null combo is left alone.
    /// </summary>
    void LoadStoreCombo(ComboBox combo)
    {
      if (combo == null) { return; }
      combo.BeginUpdate();
      try
      {
        this.FillComboboxWithDomain(combo, "Computation Store", (domainEntry) =>
        {
          if (domainEntry.Value == EXTERNAL_TEXT)
          {
            if (m_repository.ExternalDir == null || !m_repository.ExternalDir.Exists)
            {
              return false;
            }
          }

          if (domainEntry.Value == SERVER_TEXT)
          {
            if (m_repository.ServerDir == null || !m_repository.ServerDir.Exists)
            {
              return false;
            }
          }
          return true;
        });
      }
      finally
      {
        // EndUpdate sits in finally so the combo repaints even when the domain lookup throws.
        combo.EndUpdate();
      }
    }

    /// <summary>
    /// Writes the site and computation folder metadata, then creates the folders marked as new.
    /// Returns false when a folder can't be created or any step throws, and okButton_Click then
    /// undoes directory creation; the metadata values set before the failure are not reset here.
    /// </summary>
    bool AcceptFolderChanges()
    {
      try
      {
        ICalveNiaMetadata projectMetadata = m_currentProject.Metadata;
        // Site data is kept when it exists or will be created. In workspace mode the catalogue
        // fields and store come from the combos; in standalone mode only the path is kept and the
        // catalogue fields are cleared. With neither flag set all four site fields are cleared,
        // while "Site Store" is left as it was.
        if (this.m_siteDataExists || this.m_isNewSiteData)
        {
          projectMetadata.SetValue("Site Path", this.siteFullPathEditBox.Text);
          if (this.m_repository.IsWorkspace == true)
          {
            projectMetadata.SetValue("Site Catalogue", this.siteCatalogueComboBox.Text);
            projectMetadata.SetValue("Site Sub Catalogue", this.siteSubCatalogueComboBox.Text);
            projectMetadata.SetValue("Site (Folder) Name", this.siteNameComboBox.Text);
            projectMetadata.SetValue("Site Store", GetDomainComboboxValue(this.siteStoreCombo));
          }
          else
          {
            projectMetadata.SetValue("Site Catalogue", "");
            projectMetadata.SetValue("Site Sub Catalogue", "");
            projectMetadata.SetValue("Site (Folder) Name", "");
          }
        }
        else
        {
          projectMetadata.SetValue("Site Catalogue", "");
          projectMetadata.SetValue("Site Sub Catalogue", "");
          projectMetadata.SetValue("Site (Folder) Name", "");
          projectMetadata.SetValue("Site Path", "");
        }

        // Same rules as the site block, applied to the computation fields.
        if (this.m_computationDataExists || this.m_isNewComputationData)
        {
          projectMetadata.SetValue("Computation Path", this.computationFullPathEditBox.Text);
          if (this.m_repository.IsWorkspace == true)
          {
            projectMetadata.SetValue("Computation Catalogue", this.computationCatalogueComboBox.Text);
            projectMetadata.SetValue("Computation Sub Catalogue", this.computationSubCatalogueComboBox.Text);
            projectMetadata.SetValue("Computation (Folder) Name", this.computationNameComboBox.Text);
            projectMetadata.SetValue("Computation Store", GetDomainComboboxValue(this.computationStoreCombo));
          }
          else
          {
            projectMetadata.SetValue("Computation Catalogue", "");
            projectMetadata.SetValue("Computation Sub Catalogue", "");
            projectMetadata.SetValue("Computation (Folder) Name", "");
          }
        }
        else
        {
          projectMetadata.SetValue("Computation Catalogue", "");
          projectMetadata.SetValue("Computation Sub Catalogue", "");
          projectMetadata.SetValue("Computation (Folder) Name", "");
          projectMetadata.SetValue("Computation Path", "");
        }

        /// create new project data
        if (this.m_isNewSiteData)
        {
          // The project's type is passed as a flag; a null result means the folder could not be
          // made and the method reports failure by returning false.
          bool isServerType = m_currentProject.ProjectType == ProjectTypes.Server;
          m_newSiteDir = m_fileSytem.CreateSiteFolder(this.siteFullPathEditBox.Text, isServerType);
          if (m_newSiteDir == null)
          {
            // The FOGException is constructed, not thrown; the false return is what stops the
            // caller from accepting the folder.
            new FOGException(FOG.Common.Properties.Resources.UNABLE_TO_CREATE_SITE_FOLDER + " '" + this.siteFullPathEditBox.Text + "'", null, true);
            return false;
          }
        } /// end create new project data

        if (m_isNewComputationData)
        {
          m_newComputationDir = m_fileSytem.CreateFolder(this.computationFullPathEditBox.Text);
          if (m_newComputationDir == null)
          {
            new FOGException(FOG.Common.Properties.Resources.UNABLE_TO_CREATE_COMPUTATION_FOLDER + " '" + this.computationFullPathEditBox.Text + "'", null, true);
            return false;
          }
          else
          {
            try
            {
              // Replaces all attributes of the new folder with Directory and Archive, so flags
              // such as ReadOnly or Hidden are cleared; a failure here also counts as a failed
              // creation.
              m_newComputationDir.Attributes = FileAttributes.Directory | FileAttributes.Archive;
            }
            catch (Exception ex)
            {
              new FOGException(FOG.Common.Properties.Resources.UNABLE_TO_CREATE_COMPUTATION_FOLDER + " '" + this.computationFullPathEditBox.Text + "'", ex, true);
              return false;
            }
          }
        }

        return true;
      }
      catch (Exception ex)
      {
        new FOGException(FOG.Common.Properties.Resources.EDIT_PROJECT_DIALOG_UNKNOWN_INFO, ex, false);
        return false;
      }
    }

    /// <summary>
    /// Compares the saved metadata value with a control value by exact, case-sensitive equality.
    /// Any exception returns false, which callers read as "differs" and so may mark an inconsistent
    /// folder as new.
    /// </summary>
    bool EqualValues(string fogName, string controlValue)
    {
      try
      {
        string projectValue = m_currentProject.Metadata.GetStringValueOrEmpty(fogName);
        return (projectValue == controlValue);
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// This and the following text loaders copy one metadata property each; on failure the box is
    /// cleared or, for description and model name, left as it was.
    /// </summary>
    void LoadPrefixEditBox()
    {
      try
      {
        this.prefixTextBox.Text = m_currentProject.Metadata.Prefix;
      }
      catch (Exception)
      {
        this.prefixTextBox.Clear();
      }
    }

    void LoadLastModified()
    {
      try
      {
        this.modifiedTextBox.Text = this.m_currentProject.Metadata.LastModified;
      }
      catch (Exception)
      {
        this.modifiedTextBox.Clear();
      }
    }

    /// <summary>
    /// In standalone mode the combo is disabled and left empty. Otherwise it lists the model
    /// catalogue folders under the selected city, so LoadCityCombo must run first; the saved
    /// catalogue name wins, else the folder name derived from the project's MXD path is used.
    /// </summary>
    void LoadModelCatalogueCombo()
    {
      try
      {
        if (!m_repository.IsWorkspace)
        {
          this.modelCatalogueComboBox.Enabled = false;
          return;
        }

        DirectoryInfo[] allRootCatalogueFolders = this.m_fileSytem.GetAllModelCatalogueFolders((DirectoryInfo)this.cityComboBox.SelectedItem);
        string currentValue = m_currentProject.Metadata.ModelCatalogue;
        if (string.IsNullOrEmpty(currentValue))
        {
          var modelCatalogueFolder = this.m_fileSytem.GetModelCatalogueFolderFromFullPath(m_currentProject.MxdFilePath);
          currentValue = modelCatalogueFolder != null ? modelCatalogueFolder.Name : "";
        }
        this.LoadComboboxDirectories(this.modelCatalogueComboBox, allRootCatalogueFolders, currentValue);
      }
      catch (Exception ex)
      {
        // On error the combo is emptied and the full exception text is shown.
        this.modelCatalogueComboBox.Items.Clear();
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    void LoadDescriptionMultiEditBox()
    {
      try
      {
        this.descriptionMultiEditBox.Text = m_currentProject.Metadata.Description;
      }
      catch (Exception)
      {
      }
    }

    void LoadModelNameEditBox()
    {
      try
      {
        // Setting this text raises modelNameEditBox_TextChanged, which computes the first project
        // path when the name is not empty.
        this.modelNameEditBox.Text = m_currentProject.Metadata.ModelName;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Fills the city combo from the workspace's city folders. The saved city name wins, else the
    /// name derived from the MXD path; when that name is known but not listed, the city directory
    /// is created and the list reloaded. If still nothing is selected a FogValidationException
    /// carrying the name, or the NONE text, is thrown. Example: saved "CityA" missing from the list
    /// is created, listed and selected.
    /// </summary>
    void LoadCityCombo()
    {
      try
      {
        // Standalone mode, or a workspace with no directory, disables the city combo, and every
        // later reader of its SelectedItem then gets null.
        if (!m_repository.IsWorkspace || m_repository.WorkspaceDir == null)
        {
          this.cityComboBox.Enabled = false;
          return;
        }

        var allRootCityFolders = this.m_fileSytem.GetAllCityFolders(m_repository.WorkspaceDir.FullName);
        var currentValue = m_currentProject.Metadata.CityCatalogue;
        if (string.IsNullOrEmpty(currentValue))
        {
          var cityCatalogueFolder = this.m_fileSytem.GetCityFolderFromFullPath(m_currentProject.MxdFilePath);
          currentValue = (cityCatalogueFolder != null ? cityCatalogueFolder.Name : string.Empty);
        }
        this.LoadComboboxDirectories(this.cityComboBox, allRootCityFolders, currentValue);
        if (m_repository.IsWorkspace && (cityComboBox.SelectedItem == null) && !string.IsNullOrEmpty(currentValue))
        {
          this.m_fileSytem.CreateCityDirectory(m_repository.WorkspaceDir.FullName, currentValue);
          allRootCityFolders = this.m_fileSytem.GetAllCityFolders(m_repository.WorkspaceDir.FullName);
          this.LoadComboboxDirectories(this.cityComboBox, allRootCityFolders, currentValue);
        }
        if (m_repository.IsWorkspace && cityComboBox.SelectedItem == null)
        {
          throw new FogValidationException(Common.Properties.Resources.CAN_T_FIND_VALID_CITY_DIRECTORY_FOR_PROJECT_TEMPLATE, string.IsNullOrEmpty(currentValue) ? Common.Properties.Resources.NONE_VALUE : currentValue);
        }
      }
      catch (FogValidationException)
      { throw; }
      catch (Exception ex)
      {
        this.cityComboBox.Items.Clear();
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// Replaces the items with the given DirectoryInfo objects and selects the first whose Name
    /// equals currentValue exactly. A null array leaves the combo empty and unselected; any error
    /// also empties it.
    /// </summary>
    void LoadComboboxDirectories(ComboBox contentCombo, DirectoryInfo[] dirs, string currentValue)
    {
      try
      {
        contentCombo.Items.Clear();
        if (dirs == null) { return; }

        contentCombo.Items.AddRange(dirs);
        foreach (DirectoryInfo cityFolder in dirs)
        {
          if (cityFolder.Name == currentValue)
          {
            contentCombo.SelectedItem = cityFolder;
            break;
          }
        }
      }
      catch (Exception)
      {
        contentCombo.Items.Clear();
      }
    }

    /// <summary>
    /// Loads the available stores into the list and selects the project's computation store.
    /// </summary>
    void LoadComputationStoreCombo()
    {
      // Standalone mode forces an empty store value, so nothing is selected, and disables the
      // combo. The standalone directory comes from the saved computation path and is kept only if
      // consistent; an empty saved path makes the DirectoryInfo constructor throw, which the catch
      // handles by disabling the combo.
      try
      {
        LoadStoreCombo(this.computationStoreCombo);
        var currentValue = m_currentProject.Metadata.ComputationStore;
        if (!m_repository.IsWorkspace)
        {
          currentValue = "";
        }

        SetDomainComboboxValue(this.computationStoreCombo, currentValue);
        // Called directly because SetDomainComboboxValue raises no event when nothing matches, and
        // the handler must still set or clear m_computationStoreDir.
        this.computationStoreCombo_SelectedIndexChanged(this.computationStoreCombo, EventArgs.Empty);
        this.computationStoreCombo.Enabled = m_repository.IsWorkspace;
        if (!m_repository.IsWorkspace)
        {
          this.m_standaloneComputationDir = new DirectoryInfo(m_currentProject.Metadata.ComputationPath);
          if (!m_fileSytem.IsComputationFolderConsistent(m_standaloneComputationDir))
          {
            this.m_standaloneComputationDir = null;
          }
        }
      }
      catch (Exception)
      {
        this.computationStoreCombo.Enabled = false;
      }
      // Outside the try so the add button follows the store selection even after a failure.
      this.computationCatalogueAddButton.Enabled = this.MustEnableAddComputationCatalogueButton;
    }

    /// <summary>
    /// Loads the available stores into the list and selects the project's site store.
    /// </summary>
    void LoadSiteStoreCombo()
    {
      // Site counterpart of LoadComputationStoreCombo, with the same standalone and consistency
      // rules.
      try
      {
        LoadStoreCombo(this.siteStoreCombo);
        var currentValue = m_currentProject.Metadata.SiteStore;

        if (!m_repository.IsWorkspace)
        {
          currentValue = string.Empty;
        }
        SetDomainComboboxValue(this.siteStoreCombo, currentValue.ToString());
        this.siteStoreCombo_SelectedIndexChanged(this.siteStoreCombo, EventArgs.Empty);
        this.siteStoreCombo.Enabled = m_repository.IsWorkspace;
        if (!m_repository.IsWorkspace)
        {
          this.m_standaloneSiteDir = new DirectoryInfo(m_currentProject.Metadata.SitePath);
          if (!m_fileSytem.IsSiteFolderConsistent(m_standaloneSiteDir))
          {
            this.m_standaloneSiteDir = null;
          }
        }
      }
      catch (Exception)
      {
        this.siteStoreCombo.Enabled = false;
      }
      // Outside the try so the add button follows the store selection even after a failure.
      this.siteCatalogueAddButton.Enabled = this.MustEnableAddSiteCatalogueButton;
    }

    /// <summary>
    /// Loads a domain combo and selects the saved value; a failure leaves it disabled. Network,
    /// type, skeleton and category follow this same pattern.
    /// </summary>
    void LoadNetworkCombo()
    {
      try
      {
        FillComboboxWithDomain(networkCombo, "Network Type");
        InitDomainComboboxWithCurrentProjectValue(networkCombo, "Network Type");
      }
      catch (Exception)
      {
        this.networkCombo.Enabled = false;
      }
    }

    void LoadEngineCombo()
    {
      try
      {
        this.FillComboboxWithDomain(engineTypeCombo, "Engine");
        InitDomainComboboxWithCurrentProjectValue(engineTypeCombo, "Engine");
        // The engine combo is filled and selected but then disabled, so it only displays the
        // value; okButton_Click still writes its selection back.
        this.engineTypeCombo.Enabled = false;
      }
      catch (Exception)
      {
        this.engineTypeCombo.Enabled = false;
      }
    }

    void LoadTypeCombo()
    {
      try
      {
        this.FillComboboxWithDomain(typeCombo, "Model Type");
        InitDomainComboboxWithCurrentProjectValue(typeCombo, "Model Type");
      }
      catch (Exception)
      {
        this.typeCombo.Enabled = false;
      }
    }

    void LoadSkeletonCombo()
    {
      try
      {
        this.FillComboboxWithDomain(skeletonCombo, "Skeleton");
        InitDomainComboboxWithCurrentProjectValue(this.skeletonCombo, "Skeleton");
      }
      catch (Exception)
      {
        this.skeletonCombo.Enabled = false;
      }
    }

    /// <summary>
    /// EndUpdate is called after the catch, which swallows every exception, so it always pairs with
    /// BeginUpdate.
    /// </summary>
    void LoadCategoryCombo()
    {
      this.categoryCombo.BeginUpdate();
      try
      {
        this.FillComboboxWithDomain(categoryCombo, "Category");
        InitDomainComboboxWithCurrentProjectValue(categoryCombo, "Category");
      }
      catch (Exception)
      {
        this.categoryCombo.Enabled = false;
      }
      this.categoryCombo.EndUpdate();
    }

    /// <summary>
    /// Lists every base group used by any project as strings, with the empty value removed. Setting
    /// SelectedItem to a value not in the list leaves nothing selected; if GetValuesFromAllProjects
    /// returned null the AddRange throws and the combo is disabled.
    /// </summary>
    void LoadBaseGroupCombo()
    {
      this.baseGroupCombo.BeginUpdate();
      try
      {
        this.baseGroupCombo.Items.Clear();
        this.baseGroupCombo.Items.AddRange(GetValuesFromAllProjects("Base Group"));
        this.baseGroupCombo.Items.Remove("");
        string currentValue = m_currentProject.Metadata.BaseGroup;
        this.baseGroupCombo.SelectedItem = currentValue;
        this.baseGroupCombo.Enabled = true;
      }
      catch (Exception)
      {
        this.baseGroupCombo.Enabled = false;
      }
      this.baseGroupCombo.EndUpdate();
    }

    /// <summary>
    /// Scenario group counterpart of LoadBaseGroupCombo with the same rules.
    /// </summary>
    void LoadScenarioGroupCombo()
    {
      this.scenarioGroupCombo.BeginUpdate();
      try
      {
        this.scenarioGroupCombo.Items.Clear();
        this.scenarioGroupCombo.Items.AddRange(GetValuesFromAllProjects("Scenario Group"));
        this.scenarioGroupCombo.Items.Remove("");
        string currentValue = m_currentProject.Metadata.ScenarioGroup;
        this.scenarioGroupCombo.SelectedItem = currentValue;
        this.scenarioGroupCombo.Enabled = true;
      }
      catch (Exception)
      {
        this.scenarioGroupCombo.Enabled = false;
      }
      this.scenarioGroupCombo.EndUpdate();
    }

    void LoadCheckouted()
    {
      try
      {
        this.checkoutedTextBox.Text = m_currentProject.Metadata.LastDownload;
      }
      catch (Exception)
      {
        this.checkoutedTextBox.Clear();
      }
    }

    void LoadLastUpdate()
    {
      try
      {
        this.lastUpdateTextBox.Text = m_currentProject.Metadata.LastUpload;
      }
      catch (Exception)
      {
        this.lastUpdateTextBox.Clear();
      }
    }

    /// <summary>
    /// The combo holds only the current version; Items.Add returns the new index, which becomes the
    /// selection.
    /// </summary>
    void LoadVersionCombo()
    {
      this.versionComboBox.BeginUpdate();
      try
      {
        this.versionComboBox.Items.Clear();
        this.versionComboBox.SelectedIndex = this.versionComboBox.Items.Add(m_currentProject.Metadata.Version);
      }
      catch (Exception)
      {
        this.versionComboBox.Items.Clear();
      }
      this.versionComboBox.EndUpdate();
    }

    void LoadLastUserName()
    {
      try
      {
        this.lastUserNameEditBox.Text = m_currentProject.Metadata.LastUser;
      }
      catch (Exception)
      {
        this.lastUserNameEditBox.Clear();
      }
    }

    /// <summary>
    /// Workspace path precedence: sub-catalogue plus name, else the sub-catalogue, else the
    /// catalogue, else the placeholder. Example: sub-catalogue C:\W\Sub and name "N" give
    /// C:\W\Sub\N. Standalone mode shows m_standaloneSiteDir or the placeholder.
    /// </summary>
    void UpdateSiteFullPathEditBox()
    {
      try
      {
        if (this.useWorkspaceCheckBox.Checked)
        {
          if (this.siteNameComboBox.Enabled && this.siteNameComboBox.Text.Length > 0)
          {
            // Name text with no sub-catalogue selected casts null and throws; the catch shows the
            // placeholder and skips UpdateOkButtonStatus.
            this.siteFullPathEditBox.Text = Path.Combine(((DirectoryInfo)this.siteSubCatalogueComboBox.SelectedItem).FullName, this.siteNameComboBox.Text);
          }
          else if (this.siteSubCatalogueComboBox.Enabled && this.siteSubCatalogueComboBox.SelectedItem != null)
          {
            this.siteFullPathEditBox.Text = ((DirectoryInfo)this.siteSubCatalogueComboBox.SelectedItem).FullName;
          }
          else if (this.siteCatalogueComboBox.Enabled && this.siteCatalogueComboBox.SelectedItem != null)
          {
            this.siteFullPathEditBox.Text = ((DirectoryInfo)this.siteCatalogueComboBox.SelectedItem).FullName;
          }
          else
          {
            this.siteFullPathEditBox.Text = this.m_noValueText;
          }
        }
        else
        {
          this.siteFullPathEditBox.Text = (this.m_standaloneSiteDir != null ? this.m_standaloneSiteDir.FullName : this.m_noValueText);
        }

        this.UpdateOkButtonStatus();
      }
      catch (Exception)
      {
        this.siteFullPathEditBox.Text = this.m_noValueText;
      }
    }

    /// <summary>
    /// Computation counterpart of UpdateSiteFullPathEditBox with the same precedence and fallback.
    /// </summary>
    void UpdateComputationFullPathEditBox()
    {
      try
      {
        if (this.useWorkspaceCheckBox.Checked)
        {
          if (this.computationNameComboBox.Enabled && this.computationNameComboBox.Text.Length > 0)
          {
            this.computationFullPathEditBox.Text = Path.Combine(((DirectoryInfo)this.computationSubCatalogueComboBox.SelectedItem).FullName, this.computationNameComboBox.Text);
          }
          else if (this.computationSubCatalogueComboBox.Enabled && this.computationSubCatalogueComboBox.SelectedItem != null)
          {
            this.computationFullPathEditBox.Text = ((DirectoryInfo)this.computationSubCatalogueComboBox.SelectedItem).FullName;
          }
          else if (this.computationCatalogueComboBox.Enabled && this.computationCatalogueComboBox.SelectedItem != null)
          {
            this.computationFullPathEditBox.Text = ((DirectoryInfo)this.computationCatalogueComboBox.SelectedItem).FullName;
          }
          else
          {
            this.computationFullPathEditBox.Text = this.m_noValueText;
          }
        }
        else
        {
          this.computationFullPathEditBox.Text = (m_standaloneComputationDir != null ? this.m_standaloneComputationDir.FullName : this.m_noValueText);
        }

        this.UpdateOkButtonStatus();
      }
      catch (Exception)
      {
        this.computationFullPathEditBox.Text = this.m_noValueText;
      }
    }

    /// <summary>
    /// Every path and flag change calls this; it currently enables OK in every case.
    /// </summary>
    void UpdateOkButtonStatus()
    {
      this.okButton.Enabled = true;
    }

    /// <summary>
    /// Each add button is enabled only in workspace mode when the level above it has a selection:
    /// catalogue add needs a store, sub-catalogue add needs a catalogue, and name add needs a
    /// sub-catalogue.
    /// </summary>
    bool MustEnableAddComputationCatalogueButton
    {
      get { return (this.m_repository.IsWorkspace && this.computationStoreCombo.SelectedItem != null); }
    }

    bool MustEnableAddComputationSubcatalogueButton
    {
      get { return (this.m_repository.IsWorkspace && this.computationCatalogueComboBox.Enabled && this.computationCatalogueComboBox.SelectedIndex != -1); }
    }

    bool MustEnableAddComputationNameButton
    {
      get { return (this.m_repository.IsWorkspace && this.computationSubCatalogueComboBox.Enabled && this.computationSubCatalogueComboBox.SelectedIndex != -1); }
    }

    bool MustEnableAddSiteCatalogueButton
    {
      get { return (this.m_repository.IsWorkspace && this.siteStoreCombo.SelectedItem != null); }
    }

    bool MustEnableAddSiteSubcatalogueButton
    {
      get { return (this.m_repository.IsWorkspace && this.siteCatalogueComboBox.Enabled && this.siteCatalogueComboBox.SelectedIndex != -1); }
    }

    bool MustEnableAddSiteNameButton
    {
      get { return (this.m_repository.IsWorkspace && this.siteSubCatalogueComboBox.Enabled && this.siteSubCatalogueComboBox.SelectedIndex != -1); }
    }

    /// <summary>
    /// Rebuilds the computation catalogue list from m_computationStoreDir and selects the saved
    /// catalogue, else the one derived from the saved computation path. It always reloads the
    /// sub-catalogue level, even on error, so lower combos never keep stale items. The true/false
    /// result tells computationCatalogueAddButton_Click whether to select the new folder.
    /// </summary>
    bool ReloadComputationCatalogueComboBox()
    {
      try
      {
        this.computationCatalogueComboBox.SuspendLayout();
        this.computationCatalogueComboBox.Items.Clear();
        if (this.useWorkspaceCheckBox.Checked)
        {
          DirectoryInfo[] allRootCatalogueFolders = this.m_fileSytem.GetAllComputationCatalogueFolders(this.m_computationStoreDir);
          string currentValue = m_currentProject.Metadata.ComputationCatalogue;
          if (string.IsNullOrEmpty(currentValue))
          {
            DirectoryInfo computationCatalogueFolder = null;
            try
            {
              // A failed path lookup is swallowed and leaves no selection.
              computationCatalogueFolder = this.m_fileSytem.GetComputationCatalogueFolderFromFullPath(m_currentProject.Metadata.ComputationPath);
            }
            catch (Exception) { }
            currentValue = computationCatalogueFolder != null ? computationCatalogueFolder.Name : "";
          }
          // A null folder list needs no check here because LoadComboboxDirectories returns early
          // on null.
          this.LoadComboboxDirectories(this.computationCatalogueComboBox, allRootCatalogueFolders, currentValue);
        }
        this.computationCatalogueAddButton.Enabled = this.MustEnableAddComputationCatalogueButton;
        // Enabled follows workspace mode, not whether any items were found.
        this.computationCatalogueComboBox.Enabled = this.m_repository.IsWorkspace;
        this.ReloadComputationSubCatalogueComboBox();
        this.computationCatalogueComboBox.ResumeLayout();
        return true;
      }
      catch (Exception ex)
      {
        this.computationCatalogueComboBox.Enabled = false;
        this.ReloadComputationSubCatalogueComboBox();
        this.computationCatalogueComboBox.ResumeLayout();
        CommonUtils.ShowErrorMessage(this, ex.ToString());
        return false;
      }
    }

    /// <summary>
    /// Lists the subfolders of the selected catalogue and selects the saved sub-catalogue, else the
    /// one derived from the saved computation path, then reloads the name level. With no catalogue
    /// selected GetSubFolders gets null. Errors disable the sub-catalogue and name combos and are
    /// shown.
    /// </summary>
    bool ReloadComputationSubCatalogueComboBox()
    {
      try
      {
        this.computationSubCatalogueComboBox.SuspendLayout();
        this.computationSubCatalogueComboBox.Items.Clear();
        if (this.useWorkspaceCheckBox.Checked)
        {
          DirectoryInfo[] allFolders = this.m_fileSytem.GetSubFolders((DirectoryInfo)this.computationCatalogueComboBox.SelectedItem, "");
          if (allFolders != null)
          {
            this.computationSubCatalogueComboBox.Items.AddRange(allFolders);
            string currentValue = m_currentProject.Metadata.ComputationSubcatalogue;
            if (currentValue.Length == 0)
            {
              DirectoryInfo computationSubCatalogueFolder = null;
              try
              {
                computationSubCatalogueFolder = this.m_fileSytem.GetComputationSubCatalogueFolderFromFullPath(m_currentProject.Metadata.ComputationPath);
              }
              catch (Exception) { }
              currentValue = computationSubCatalogueFolder != null ? computationSubCatalogueFolder.Name : "";
            }
            foreach (DirectoryInfo folder in allFolders)
            {
              if (folder.Name == currentValue.ToString())
              {
                this.computationSubCatalogueComboBox.SelectedItem = folder;
                break;
              }
            }
          }
        }
        this.computationSubCatalogueComboBox.Enabled = this.m_repository.IsWorkspace;
        this.computationNameComboBox.Enabled = this.m_repository.IsWorkspace;
        this.computationSubCatalogueAddButton.Enabled = this.MustEnableAddComputationSubcatalogueButton;
        this.ReloadComputationNameComboBox();
        this.computationSubCatalogueComboBox.ResumeLayout();
        return true;
      }
      catch (Exception ex)
      {
        this.computationSubCatalogueComboBox.Enabled = false;
        this.computationNameComboBox.Enabled = false;
        this.computationSubCatalogueAddButton.Enabled = this.MustEnableAddComputationSubcatalogueButton;
        this.ReloadComputationNameComboBox();
        this.computationSubCatalogueComboBox.ResumeLayout();
        CommonUtils.ShowErrorMessage(this, ex.ToString());
        return false;
      }
    }

    /// <summary>
    /// Lists the subfolders of the selected sub-catalogue, keeps only those that pass
    /// IsComputationFolderConsistent, and selects the saved name or the one derived from the path.
    /// A name added by computationNameAddButton_Click is therefore dropped on the next reload
    /// unless its folder has become consistent.
    /// </summary>
    void ReloadComputationNameComboBox()
    {
      try
      {
        this.computationNameComboBox.SuspendLayout();
        this.computationNameComboBox.Items.Clear();
        if (this.useWorkspaceCheckBox.Checked)
        {
          DirectoryInfo[] allItems = this.m_fileSytem.GetSubFolders((DirectoryInfo)this.computationSubCatalogueComboBox.SelectedItem, string.Empty);
          if (allItems != null)
          {
            this.computationNameComboBox.Items.AddRange(allItems);
            string currentValue = m_currentProject.Metadata.ComputationCatalogueName;
            if (string.IsNullOrEmpty(currentValue))
            {
              DirectoryInfo computationFolder = null;
              try
              {
                computationFolder = this.m_fileSytem.GetComputationFolderFromFullPath(m_currentProject.Metadata.ComputationPath);
              }
              catch (Exception) { }
              currentValue = (computationFolder != null ? computationFolder.Name : string.Empty);
            }
            // The loop walks the array, not Items, so removing inconsistent folders from the combo
            // while iterating is allowed.
            foreach (DirectoryInfo computationFolder in allItems)
            {
              if (!this.m_fileSytem.IsComputationFolderConsistent(computationFolder))
              {
                this.computationNameComboBox.Items.Remove(computationFolder);
              }
              else if (computationFolder.Name == currentValue)
              {
                this.computationNameComboBox.SelectedItem = computationFolder;
              }
            }
          }
        }
        this.computationNameComboBox.Enabled = this.m_repository.IsWorkspace;
        this.computationNameAddButton.Enabled = this.MustEnableAddComputationNameButton;
        // Recomputes the full path and the exists/new flags for whatever is now selected.
        this.computationNameComboBox_TextChanged();
        this.computationNameComboBox.ResumeLayout();
      }
      catch (Exception ex)
      {
        this.computationNameComboBox.Enabled = false;
        this.computationNameAddButton.Enabled = this.MustEnableAddComputationNameButton;
        // An empty Text on this drop-down list clears the selection before the flags are
        // recomputed.
        this.computationNameComboBox.Text = string.Empty;
        this.computationNameComboBox_TextChanged();
        this.computationNameComboBox.ResumeLayout();
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// Site counterpart of ReloadComputationCatalogueComboBox, but it adds the items itself and
    /// skips them when the folder list is null.
    /// </summary>
    bool ReloadSiteCatalogueComboBox()
    {
      try
      {
        this.siteCatalogueComboBox.SuspendLayout();
        this.siteCatalogueComboBox.Items.Clear();
        if (this.useWorkspaceCheckBox.Checked)
        {
          DirectoryInfo[] allRootCatalogueFolders = this.m_fileSytem.GetAllSiteCatalogueFolders(this.m_siteStoreDir);
          if (allRootCatalogueFolders != null)
          {
            this.siteCatalogueComboBox.Items.AddRange(allRootCatalogueFolders);
            string currentValue = m_currentProject.Metadata.SiteCatalogue;
            if (string.IsNullOrEmpty(currentValue))
            {
              DirectoryInfo siteCatalogueFolder = null;
              try
              {
                siteCatalogueFolder = this.m_fileSytem.GetSiteCatalogueFolderFromFullPath(m_currentProject.Metadata.SitePath);
              }
              catch (Exception) { }
              currentValue = (siteCatalogueFolder != null ? siteCatalogueFolder.Name : string.Empty);
            }
            foreach (DirectoryInfo folder in allRootCatalogueFolders)
            {
              if (folder.Name == currentValue)
              {
                this.siteCatalogueComboBox.SelectedItem = folder;
                break;
              }
            }
          }
        }

        this.siteCatalogueComboBox.Enabled = this.m_repository.IsWorkspace;
        this.siteCatalogueAddButton.Enabled = this.MustEnableAddSiteCatalogueButton;
        this.ReloadSiteSubCatalogueComboBox();
        this.siteCatalogueComboBox.ResumeLayout();
        return true;
      }
      catch (Exception ex)
      {
        this.siteCatalogueComboBox.Enabled = false;
        this.ReloadSiteSubCatalogueComboBox();
        this.siteCatalogueComboBox.ResumeLayout();
        CommonUtils.ShowErrorMessage(this, ex.ToString());
        return false;
      }
    }

    /// <summary>
    /// Site counterpart of ReloadComputationSubCatalogueComboBox.
    /// </summary>
    bool ReloadSiteSubCatalogueComboBox()
    {
      try
      {
        this.siteSubCatalogueComboBox.SuspendLayout();
        this.siteSubCatalogueComboBox.Items.Clear();
        if (this.useWorkspaceCheckBox.Checked)
        {
          DirectoryInfo[] allFolders = this.m_fileSytem.GetSubFolders((DirectoryInfo)this.siteCatalogueComboBox.SelectedItem, "");
          if (allFolders != null)
          {
            this.siteSubCatalogueComboBox.Items.AddRange(allFolders);
            string currentValue = m_currentProject.Metadata.SiteSubcatalogue;
            if (currentValue.Length == 0)
            {
              DirectoryInfo siteSubCatalogueFolder = null;
              try
              {
                siteSubCatalogueFolder = this.m_fileSytem.GetSiteSubCatalogueFolderFromFullPath(m_currentProject.Metadata.SitePath);
              }
              catch (Exception) { }
              currentValue = (siteSubCatalogueFolder != null ? siteSubCatalogueFolder.Name : string.Empty);
            }
            foreach (DirectoryInfo folder in allFolders)
            {
              if (folder.Name == currentValue.ToString())
              {
                this.siteSubCatalogueComboBox.SelectedItem = folder;
                break;
              }
            }
          }
        }
        this.siteSubCatalogueComboBox.Enabled = this.m_repository.IsWorkspace;
        this.siteNameComboBox.Enabled = this.m_repository.IsWorkspace;
        this.siteSubCatalogueAddButton.Enabled = this.MustEnableAddSiteSubcatalogueButton;
        this.ReloadSiteNameComboBox();
        this.siteSubCatalogueComboBox.ResumeLayout();
        return true;
      }
      catch (Exception ex)
      {
        this.siteSubCatalogueComboBox.Enabled = false;
        this.siteNameComboBox.Enabled = false;
        this.siteSubCatalogueAddButton.Enabled = this.MustEnableAddSiteSubcatalogueButton;
        this.ReloadSiteNameComboBox();
        this.siteSubCatalogueComboBox.ResumeLayout();
        CommonUtils.ShowErrorMessage(this, ex.ToString());
        return false;
      }
    }

    /// <summary>
    /// Site counterpart of ReloadComputationNameComboBox: only consistent site folders stay listed.
    /// Unlike the other reloads, an error here is not shown to the user.
    /// </summary>
    void ReloadSiteNameComboBox()
    {
      try
      {
        this.siteNameComboBox.SuspendLayout();
        this.siteNameComboBox.Items.Clear();
        if (this.useWorkspaceCheckBox.Checked)
        {
          DirectoryInfo[] allItems = this.m_fileSytem.GetSubFolders((DirectoryInfo)this.siteSubCatalogueComboBox.SelectedItem, string.Empty);
          if (allItems != null)
          {
            this.siteNameComboBox.Items.AddRange(allItems);
            string currentValue = m_currentProject.Metadata.SiteCatalogueName;
            if (currentValue.Length == 0)
            {
              DirectoryInfo siteFolder = null;
              try
              {
                siteFolder = this.m_fileSytem.GetSiteFolderFromFullPath(m_currentProject.Metadata.SitePath);
              }
              catch (Exception) { }
              currentValue = (siteFolder != null ? siteFolder.Name : string.Empty);
            }
            foreach (DirectoryInfo siteFolder in allItems)
            {
              if (!this.m_fileSytem.IsSiteFolderConsistent(siteFolder))
              {
                this.siteNameComboBox.Items.Remove(siteFolder);
              }
              else if (siteFolder.Name == currentValue.ToString())
              {
                this.siteNameComboBox.SelectedItem = siteFolder;
              }
            }
          }
        }
        this.siteNameComboBox.Enabled = this.m_repository.IsWorkspace;
        this.siteNameAddButton.Enabled = this.MustEnableAddSiteNameButton;
        this.siteNameComboBox_TextChanged();
        this.siteNameComboBox.ResumeLayout();
      }
      catch (Exception)
      {
        this.siteNameComboBox.Enabled = false;
        this.siteNameAddButton.Enabled = this.MustEnableAddSiteNameButton;
        this.siteNameComboBox.Text = "";
        this.siteNameComboBox_TextChanged();
        this.siteNameComboBox.ResumeLayout();
      }
    }

    /// <summary>
    /// Appends one block to the diary file: an intro with the repository's time string and the last
    /// user, headed sections of " name = value" lines built by TxtValue, any new notes, then a
    /// dashed line as long as the intro. Example: a 40-character intro gets 40 dashes. A failure
    /// builds a FOGException with the file path and OK carries on.
    /// </summary>
    void SaveDiaryInfo()
    {
      string diaryFileFullPath = string.Empty;
      try
      {
        diaryFileFullPath = CalveNiaFileStructureHelper.GetDiaryFileLocation(m_currentProject);
        // The append flag adds to an existing diary and creates the file when it is missing.
        using (StreamWriter w = new StreamWriter(diaryFileFullPath, true))
        {
          string intro = string.Format(FOG.Common.Properties.Resources.DIARY_INTRO_TEMPLATE,
            m_configManager.RepositoryDescription.GetTimeString(),
            this.lastUserNameEditBox.Text);
          w.WriteLine(intro);
          w.WriteLine(FOG.Common.Properties.Resources.DIARY_VERSION_INFO);
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_ENGINE, GetDomainComboboxAlias(this.engineTypeCombo)));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_VERSION, this.versionComboBox.SelectedItem));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_LAST_DOWNLOAD, this.checkoutedTextBox.Text));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_LAST_UPLOAD, this.lastUpdateTextBox.Text));
          w.WriteLine(FOG.Common.Properties.Resources.DIARY_USER_INFO);
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_LAST_USER, this.lastUserNameEditBox.Text));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_LAST_MODIFIED, this.modifiedTextBox.Text));
          w.WriteLine(FOG.Common.Properties.Resources.DIARY_GROUPS);
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_BASE_GROUP, this.baseGroupCombo.SelectedItem));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_SCENARIO_GROUP, this.scenarioGroupCombo.SelectedItem));
          w.WriteLine(FOG.Common.Properties.Resources.DIARY_MODEL);
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_CATEGORY, GetDomainComboboxAlias(this.categoryCombo)));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_SKELETON, GetDomainComboboxAlias(this.skeletonCombo)));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_MODEL_TYPE, GetDomainComboboxAlias(this.typeCombo)));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_NETWORK_TYPE, GetDomainComboboxAlias(this.networkCombo)));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_PREFIX, this.prefixTextBox.Text));
          w.WriteLine(FOG.Common.Properties.Resources.DIARY_PROJECT);
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_CITY_CATALOGUE, this.cityComboBox.SelectedItem));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_MODEL_CATALOGUE, this.modelCatalogueComboBox.SelectedItem));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_MODEL_FOLDER_NAME, this.modelNameEditBox.Text));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_MODEL_PATH, this.projectFullPathEditBox.Text));
          // Line breaks in the description become spaces so the value stays on one diary line.
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_DESCRIPTION, this.descriptionMultiEditBox.Text.Replace(Environment.NewLine, " ")));
          w.WriteLine(FOG.Common.Properties.Resources.DIARY_SITE);
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_SITE_STORE, GetDomainComboboxAlias(this.siteStoreCombo)));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_SITE_CATALOGUE, this.siteCatalogueComboBox.SelectedItem));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_SITE_SUB_CATALOGUE, this.siteSubCatalogueComboBox.SelectedItem));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_SITE_CATALOGUE_NAME, this.siteNameComboBox.Text));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_SITE_PATH, this.siteFullPathEditBox.Text));
          w.WriteLine(FOG.Common.Properties.Resources.DIARY_COMPUTATION);
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_COMPUTATION_STORE, GetDomainComboboxAlias(this.computationStoreCombo)));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_COMPUTATION_CATALOGUE, this.computationCatalogueComboBox.SelectedItem));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_COMPUTATION_SUB_CATALOGUE, this.computationSubCatalogueComboBox.SelectedItem));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_COMPUTATION_CATALOGUE_NAME, this.computationNameComboBox.Text));
          w.WriteLine(TxtValue(FOG.Common.Properties.Resources.METADATA_COMPUTATION_PATH, this.computationFullPathEditBox.Text));
          if (this.newNotesMultiEditBox.Text.Length > 0)
          {
            w.WriteLine();
            w.WriteLine(FOG.Common.Properties.Resources.DIARY_NEW_NOTES);
            w.WriteLine();
            w.WriteLine(this.newNotesMultiEditBox.Text);
            // Writing Environment.NewLine with WriteLine emits two line breaks, leaving a blank
            // line after the notes.
            w.WriteLine(Environment.NewLine);
          }
          w.WriteLine(new string('-', intro.Length));
          w.WriteLine("");
          w.Flush();
          w.Close();
        }
      }
      catch (Exception ex)
      {
        new FOGException(FOG.Common.Properties.Resources.UNABLE_TO_UPDATE_DIARY + diaryFileFullPath, ex, true);
      }
    }

    /// <summary>
    /// Formats one diary line; null, or an object whose ToString gives an empty string, becomes the
    /// placeholder. Example: ("Prefix", "") gives " Prefix = " followed by the placeholder. Combo
    /// items are written with their own ToString.
    /// </summary>
    string TxtValue(string attributeName, object storage)
    {
      var value = (storage == null ? m_noValueText : storage.ToString());
      if (string.IsNullOrEmpty(value))
      {
        value = m_noValueText;
      }
      return " " + attributeName + " = " + value;
    }

    #region Event handlers

    /// <summary>
    /// Only shows the browse buttons in standalone mode; the combos' Enabled state follows the
    /// repository's IsWorkspace, while the Reload methods read this checkbox.
    /// </summary>
    void useWorkspaceCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      this.siteSelectPathButton.Visible = !this.useWorkspaceCheckBox.Checked;
      this.computationSelectPathButton.Visible = !this.useWorkspaceCheckBox.Checked;
    }

    /// <summary>
    /// When the store changes populate the subfolder(s)
    /// </summary>
    void siteStoreCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Server and External ensure a folder named after the selected city exists under the
      // repository's directory and use the returned path as the store; My PC uses the city folder
      // itself. Example: Server with city "CityA" makes the store the returned directory for CityA
      // under ServerDir. An unknown value or a null return keeps the previous m_siteStoreDir.
      try
      {
        try
        {
          string dir = GetDomainComboboxValue(this.siteStoreCombo);
          string newDirectory = null;
          // Make sure that there is a subfolder in this location.
          if (dir == SERVER_TEXT)
          {
            newDirectory = this.m_fileSytem.CreateCityDirectory(m_repository.ServerDir.FullName, ((DirectoryInfo)this.cityComboBox.SelectedItem).Name);
          }
          else if (dir == EXTERNAL_TEXT)
          {
            newDirectory = this.m_fileSytem.CreateCityDirectory(m_repository.ExternalDir.FullName, ((DirectoryInfo)this.cityComboBox.SelectedItem).Name);
          }
          else if (dir == MY_PC_TEXT)
          {
            this.m_siteStoreDir = ((DirectoryInfo)this.cityComboBox.SelectedItem);
          }

          if (newDirectory != null)
          {
            this.m_siteStoreDir = new DirectoryInfo(newDirectory);
          }
          this.ReloadSiteCatalogueComboBox();
        }
        catch (Exception)
        {
          // Any error, such as no city selected, clears the store so the catalogue add stays
          // disabled.
          this.m_siteStoreDir = null;
        }
        this.siteCatalogueAddButton.Enabled = this.MustEnableAddSiteCatalogueButton;
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    void siteCatalogueComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.ReloadSiteSubCatalogueComboBox();
    }

    void siteSubCatalogueComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // ReloadSiteNameComboBox sets the name combo's Enabled state again from workspace mode at
      // its end.
      this.siteNameComboBox.Enabled = this.siteSubCatalogueComboBox.Text.Length > 0 && m_repository.IsWorkspace;
      this.ReloadSiteNameComboBox();
    }

    /// <summary>
    /// Same as the site store handler, except that with no store selected it clears
    /// m_computationStoreDir and does not reload the catalogues.
    /// </summary>
    void computationStoreCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        try
        {
          if (this.computationStoreCombo.SelectedItem != null)
          {
            string dir = GetDomainComboboxValue(this.computationStoreCombo);
            string newDirectory = null;
            // Make sure that there is a subfolder in this location.
            if (dir == SERVER_TEXT)
            {
              newDirectory = this.m_fileSytem.CreateCityDirectory(m_repository.ServerDir.FullName, ((DirectoryInfo)this.cityComboBox.SelectedItem).Name);
            }
            else if (dir == EXTERNAL_TEXT)
            {
              newDirectory = this.m_fileSytem.CreateCityDirectory(m_repository.ExternalDir.FullName, ((DirectoryInfo)this.cityComboBox.SelectedItem).Name);
            }
            else if (dir == MY_PC_TEXT)
            {
              this.m_computationStoreDir = ((DirectoryInfo)this.cityComboBox.SelectedItem);
            }

            if (newDirectory != null)
            {
              this.m_computationStoreDir = new DirectoryInfo(newDirectory);
            }
            this.ReloadComputationCatalogueComboBox();
          }
          else
          {
            this.m_computationStoreDir = null;
          }
        }
        catch (Exception)
        {
          this.m_computationStoreDir = null;
        }
        this.computationCatalogueAddButton.Enabled = this.MustEnableAddComputationCatalogueButton;
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    void computationCatalogueComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.ReloadComputationSubCatalogueComboBox();
    }

    void computationSubCatalogueComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.ReloadComputationNameComboBox();
    }

    void computationNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.computationNameComboBox_TextChanged();
    }

    /// <summary>
    /// Recomputes the path box first, then the flags from it. Workspace mode needs a non-empty
    /// name: existing when the folder is consistent, new when it differs from the saved
    /// "Computation Path" and isn't existing. Example: a name that gives the saved path but an
    /// inconsistent folder sets both flags false, so AcceptFolderChanges clears the computation
    /// metadata. An empty or placeholder path leaves both flags as they were.
    /// </summary>
    void computationNameComboBox_TextChanged()
    {
      this.UpdateComputationFullPathEditBox();
      try
      {
        if (this.computationFullPathEditBox.Text.Length > 0 && this.computationFullPathEditBox.Text != this.m_noValueText)
        {
          DirectoryInfo computationDir = new DirectoryInfo(this.computationFullPathEditBox.Text);
          if (this.useWorkspaceCheckBox.Checked)
          {
            this.m_computationDataExists = ((this.computationNameComboBox.Text.Length > 0) && (this.m_fileSytem.IsComputationFolderConsistent(computationDir)));
            this.m_isNewComputationData = ((this.computationNameComboBox.Text.Length > 0) && (!this.EqualValues("Computation Path", computationDir.FullName) && !this.m_computationDataExists));
          }
          else
          {
            this.m_computationDataExists = (this.m_fileSytem.IsComputationFolderConsistent(computationDir));
            this.m_isNewComputationData = (!this.EqualValues("Computation Path", computationDir.FullName) && !this.m_computationDataExists);
          }
        }
      }
      catch (Exception)
      {
        this.m_computationDataExists = false;
        this.m_isNewComputationData = false;
      }

      if (this.m_isNewComputationData)
      {
        // New data is highlighted green with a tooltip after focus moves to the parent container;
        // otherwise the colour and tooltip are cleared.
        this.computationNameComboBox.Parent.Select();
        this.computationNameComboBox.BackColor = Color.LightGreen;
        this.ShowTooltip(this.computationNameComboBox, FOG.Common.Properties.Resources.NEW_COMPUTATION_DATA_WILL_BE_CREATED);
      }
      else
      {
        this.computationNameComboBox.BackColor = Color.Empty;
        this.ShowTooltip(this.computationNameComboBox, null);
      }

      this.UpdateOkButtonStatus();
    }

    void siteNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.siteNameComboBox_TextChanged();
    }

    /// <summary>
    /// Site counterpart of computationNameComboBox_TextChanged, using "Site Path" and
    /// IsSiteFolderConsistent.
    /// </summary>
    void siteNameComboBox_TextChanged()
    {
      this.UpdateSiteFullPathEditBox();
      try
      {
        if (this.siteFullPathEditBox.Text.Length > 0 && this.siteFullPathEditBox.Text != this.m_noValueText)
        {
          DirectoryInfo siteDir = new DirectoryInfo(this.siteFullPathEditBox.Text);
          if (this.useWorkspaceCheckBox.Checked)
          {
            this.m_siteDataExists = ((this.siteNameComboBox.Text.Length > 0) && (this.m_fileSytem.IsSiteFolderConsistent(siteDir)));
            this.m_isNewSiteData = ((this.siteNameComboBox.Text.Length > 0) && (!this.EqualValues("Site Path", siteDir.FullName) && !this.m_siteDataExists));
          }
          else
          {
            this.m_siteDataExists = (this.m_fileSytem.IsSiteFolderConsistent(siteDir));
            this.m_isNewSiteData = (!this.EqualValues("Site Path", siteDir.FullName) && !this.m_siteDataExists);
          }
        }
      }
      catch (Exception)
      {
        this.m_siteDataExists = false;
        this.m_isNewSiteData = false;
      }

      if (this.m_isNewSiteData)
      {
        this.siteNameComboBox.Parent.Select();
        this.siteNameComboBox.BackColor = Color.LightGreen;
        this.ShowTooltip(this.siteNameComboBox, FOG.Common.Properties.Resources.NEW_SITE_DATA_WILL_BE_CREATED);
      }
      else
      {
        this.siteNameComboBox.BackColor = Color.Empty;
        this.ShowTooltip(this.siteNameComboBox, null);
      }

      this.UpdateOkButtonStatus();
    }

    /// <summary>
    /// Builds city folder, the configured model catalogue folder name, the selected model catalogue
    /// and the model name into one path. Example: C:\W\CityA, "Models", "Cat" and "M" give
    /// C:\W\CityA\Models\Cat\M. With no city or catalogue selected the cast throws and the
    /// project's current path is shown; it is recomputed only when the model name text changes.
    /// </summary>
    void modelNameEditBox_TextChanged(object sender, EventArgs e)
    {
      string newModelPath = null;
      try
      {
        newModelPath = Path.Combine(((DirectoryInfo)this.cityComboBox.SelectedItem).FullName, m_configManager.RepositoryDescription.ModelCatalogueFolderName, ((DirectoryInfo)modelCatalogueComboBox.SelectedItem).Name, modelNameEditBox.Text);
      }
      catch (Exception) { }
      this.projectFullPathEditBox.Text = newModelPath ?? m_currentProject.ProjectPath;
    }

    void siteCatalogueAddButton_EnabledChanged(object sender, EventArgs e)
    {
      // The EnabledChanged handlers swap each add button's background between the enabled and
      // disabled icon resources.
      this.SetButtonBackgroundImageFromResources(this.siteCatalogueAddButton, this.siteCatalogueAddButton.Enabled ? ENABLED_ADD_ICON_PATH : DISABLED_ADD_ICON_PATH);
    }

    void siteSubCatalogueAddButton_EnabledChanged(object sender, EventArgs e)
    {
      this.SetButtonBackgroundImageFromResources(this.siteSubCatalogueAddButton, this.siteSubCatalogueAddButton.Enabled ? ENABLED_ADD_ICON_PATH : DISABLED_ADD_ICON_PATH);
    }

    void computationCatalogueAddButton_EnabledChanged(object sender, EventArgs e)
    {
      this.SetButtonBackgroundImageFromResources(this.computationCatalogueAddButton, this.computationCatalogueAddButton.Enabled ? ENABLED_ADD_ICON_PATH : DISABLED_ADD_ICON_PATH);
    }

    void computationSubCatalogueAddButton_EnabledChanged(object sender, EventArgs e)
    {
      this.SetButtonBackgroundImageFromResources(this.computationSubCatalogueAddButton, this.computationSubCatalogueAddButton.Enabled ? ENABLED_ADD_ICON_PATH : DISABLED_ADD_ICON_PATH);
    }

    void siteNameAddButton_EnabledChanged(object sender, EventArgs e)
    {
      this.SetButtonBackgroundImageFromResources(this.siteNameAddButton, this.siteNameAddButton.Enabled ? ENABLED_ADD_ICON_PATH : DISABLED_ADD_ICON_PATH);
    }

    void computationNameAddButton_EnabledChanged(object sender, EventArgs e)
    {
      this.SetButtonBackgroundImageFromResources(this.computationNameAddButton, this.computationNameAddButton.Enabled ? ENABLED_ADD_ICON_PATH : DISABLED_ADD_ICON_PATH);
    }

    /// <summary>
    /// Adds the typed name when it isn't already listed, then selects it, so entering an existing
    /// group only selects it; the entry dialog is owned by the project's window handle.
    /// </summary>
    void addBaseGroupButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (EnterStringValueForm dlg = new EnterStringValueForm(FOG.Common.Properties.Resources.NEW_BASE_GROUP_NAME, this.addBaseGroupButton))
        {
          if (dlg.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
          {
            if (!this.baseGroupCombo.Items.Contains(dlg.valueTextBox.Text))
            {
              this.baseGroupCombo.Items.Add(dlg.valueTextBox.Text);
            }
            this.baseGroupCombo.SelectedItem = dlg.valueTextBox.Text;
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    void addScenarioGroupButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (EnterStringValueForm dlg = new EnterStringValueForm(FOG.Common.Properties.Resources.NEW_SCENARIO_GROUP_NAME, this.addScenarioGroupButton))
        {
          if (dlg.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
          {
            if (!this.scenarioGroupCombo.Items.Contains(dlg.valueTextBox.Text))
            {
              this.scenarioGroupCombo.Items.Add(dlg.valueTextBox.Text);
            }
            this.scenarioGroupCombo.SelectedItem = dlg.valueTextBox.Text;
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// Creates the catalogue folder under m_siteStoreDir through m_fileSytem right away, reloads
    /// the list and selects the new name. FindStringExact returns -1 when the displayed text
    /// doesn't match, which leaves no catalogue selected.
    /// </summary>
    void siteCatalogueAddButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (EnterStringValueForm dlg = new EnterStringValueForm(FOG.Common.Properties.Resources.NEW_SITE_CATALOGUE, this.siteCatalogueAddButton))
        {
          if (dlg.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
          {
            DirectoryInfo newCatalogueFolder = m_fileSytem.CreateSiteCatalogueFolder(this.m_siteStoreDir, dlg.valueTextBox.Text);
            if (newCatalogueFolder != null)
            {
              if (this.ReloadSiteCatalogueComboBox())
              {
                this.siteCatalogueComboBox.SelectedIndex = this.siteCatalogueComboBox.FindStringExact(newCatalogueFolder.Name);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// Creates the sub-catalogue folder under the selected catalogue at once, then reloads and
    /// selects it by exact name.
    /// </summary>
    void siteSubCatalogueAddButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (EnterStringValueForm dlg = new EnterStringValueForm(FOG.Common.Properties.Resources.NEW_SITE_SUBCATALOGUE, this.siteCatalogueAddButton))
        {
          if (dlg.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
          {
            DirectoryInfo newCatalogueFolder = m_fileSytem.CreateSubFolder((DirectoryInfo)this.siteCatalogueComboBox.SelectedItem, dlg.valueTextBox.Text);
            if (newCatalogueFolder != null)
            {
              if (this.ReloadSiteSubCatalogueComboBox())
              {
                this.siteSubCatalogueComboBox.SelectedIndex = this.siteSubCatalogueComboBox.FindStringExact(newCatalogueFolder.Name);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// Doesn't create a folder: it builds sub-catalogue path + "\" + name. An inconsistent folder
    /// is added as a plain string item and selected, so the TextChanged step marks it as new data
    /// to create on OK; a consistent one only shows a message and selects the existing item. With
    /// no sub-catalogue selected the cast throws and the error is shown.
    /// </summary>
    void siteNameAddButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (EnterStringValueForm dlg = new EnterStringValueForm(FOG.Common.Properties.Resources.NEW_SITE_FOLDER_NAME, this.siteNameAddButton))
        {
          if (dlg.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
          {
            DirectoryInfo siteDir = new DirectoryInfo(((DirectoryInfo)this.siteSubCatalogueComboBox.SelectedItem).FullName + "\\" + dlg.valueTextBox.Text);
            if (!this.m_fileSytem.IsSiteFolderConsistent(siteDir))
            {
              this.siteNameComboBox.SelectedIndex = this.siteNameComboBox.Items.Add(siteDir.Name);
              this.siteNameComboBox.Enabled = true;
            }
            else
            {
              CommonUtils.ShowInfoMessage(this, FOG.Common.Properties.Resources.SITE_FOLDER_ALREADY_EXISTS);
              this.siteNameComboBox.SelectedIndex = this.siteNameComboBox.FindStringExact(siteDir.Name);
            }
            // Selecting an index already raised SelectedIndexChanged, which runs this
            // recomputation, so here it runs a second time.
            this.siteNameComboBox_TextChanged();
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    void computationNameAddButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (EnterStringValueForm dlg = new EnterStringValueForm(FOG.Common.Properties.Resources.NEW_COMPUTATION_FOLDER_NAME, this.computationNameAddButton))
        {
          if (dlg.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
          {
            DirectoryInfo computationDir = new DirectoryInfo(((DirectoryInfo)this.computationSubCatalogueComboBox.SelectedItem).FullName + "\\" + dlg.valueTextBox.Text);
            if (!this.m_fileSytem.IsComputationFolderConsistent(computationDir))
            {
              this.computationNameComboBox.SelectedIndex = this.computationNameComboBox.Items.Add(computationDir.Name);
              this.computationNameComboBox.Enabled = true;
            }
            else
            {
              CommonUtils.ShowInfoMessage(this, FOG.Common.Properties.Resources.COMPUTATION_FOLDER_ALREADY_EXISTS);
              this.computationNameComboBox.SelectedIndex = this.computationNameComboBox.FindStringExact(computationDir.Name);
            }
            this.computationNameComboBox_TextChanged();
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// Standalone mode. A browsed folder is existing data when it is consistent. An inconsistent
    /// folder that differs from the saved path is new data and is created on OK.
    /// </summary>
    void siteSelectPathButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (FolderBrowserDialog dlg = new FolderBrowserDialog())
        {
          dlg.Description = FOG.Common.Properties.Resources.SELECT_SITE_FOLDER;
          dlg.ShowNewFolderButton = true;
          dlg.RootFolder = Environment.SpecialFolder.MyComputer;
          if (dlg.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
          {
            this.m_standaloneSiteDir = new DirectoryInfo(dlg.SelectedPath);
            this.m_siteDataExists = (this.m_fileSytem.IsSiteFolderConsistent(this.m_standaloneSiteDir));
            this.m_isNewSiteData = (!EqualValues("Site Path", this.m_standaloneSiteDir.FullName) && !this.m_siteDataExists);
            // Only the path box is refreshed; the name combo's highlight isn't updated because
            // standalone mode doesn't use it.
            this.UpdateSiteFullPathEditBox();
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// Creates the computation catalogue folder under m_computationStoreDir at once, then reloads
    /// and selects it by exact name.
    /// </summary>
    void computationCatalogueAddButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (EnterStringValueForm dlg = new EnterStringValueForm(FOG.Common.Properties.Resources.NEW_COMPUTATION_CATALOGUE, this.computationCatalogueAddButton))
        {
          if (dlg.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
          {
            DirectoryInfo newCatalogueFolder = m_fileSytem.CreateComputationCatalogueFolder(this.m_computationStoreDir, dlg.valueTextBox.Text);
            if (newCatalogueFolder != null)
            {
              if (this.ReloadComputationCatalogueComboBox())
              {
                this.computationCatalogueComboBox.SelectedIndex = this.computationCatalogueComboBox.FindStringExact(newCatalogueFolder.Name);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// Creates the computation sub-catalogue folder under the selected catalogue at once, then
    /// reloads and selects it.
    /// </summary>
    void computationSubCatalogueAddButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (EnterStringValueForm dlg = new EnterStringValueForm(FOG.Common.Properties.Resources.NEW_COMPUTATION_SUBCATALOGUE, this.computationCatalogueAddButton))
        {
          if (dlg.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
          {
            DirectoryInfo newCatalogueFolder = m_fileSytem.CreateSubFolder((DirectoryInfo)this.computationCatalogueComboBox.SelectedItem, dlg.valueTextBox.Text);
            if (newCatalogueFolder != null)
            {
              if (this.ReloadComputationSubCatalogueComboBox())
              {
                this.computationSubCatalogueComboBox.SelectedIndex = this.computationSubCatalogueComboBox.FindStringExact(newCatalogueFolder.Name);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// Standalone counterpart of siteSelectPathButton_Click; only the work after the browse dialog
    /// closes is inside the try.
    /// </summary>
    void computationSelectPathButton_Click(object sender, EventArgs e)
    {
      using (FolderBrowserDialog dlg = new FolderBrowserDialog())
      {
        dlg.Description = FOG.Common.Properties.Resources.SELECT_COMPUTATION_FOLDER;
        dlg.ShowNewFolderButton = true;
        dlg.RootFolder = Environment.SpecialFolder.MyComputer;
        if (dlg.ShowDialog(m_currentProject.OwnerHWnd) == DialogResult.OK)
        {
          try
          {
            this.m_standaloneComputationDir = new DirectoryInfo(dlg.SelectedPath);
            this.m_computationDataExists = (this.m_fileSytem.IsComputationFolderConsistent(this.m_standaloneComputationDir));
            this.m_isNewComputationData = (!EqualValues("Computation Path", this.m_standaloneComputationDir.FullName) && !this.m_computationDataExists);
            this.UpdateComputationFullPathEditBox();
          }
          catch (Exception ex)
          {
            CommonUtils.ShowErrorMessage(this, ex.ToString());
          }
        }
      }
    }

    /// <summary>
    /// Folder changes run first: success accepts the file system's directory creations, failure
    /// undoes them. The other metadata fields are written in either case, then the last-modified
    /// stamp, then the diary. The button's DialogResult is OK, so the dialog closes even when an
    /// error message is shown.
    /// </summary>
    void okButton_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.AcceptFolderChanges())
        {
          m_fileSytem.AcceptDirectoryCreation();
        }
        else
        {
          m_fileSytem.UndoDirectoryCreation();
        }

        m_currentProject.Metadata.SetValue("Version", this.versionComboBox.Text);
        m_currentProject.Metadata.SetValue("Engine", GetDomainComboboxValue(this.engineTypeCombo));
        m_currentProject.Metadata.SetValue("Last Upload", this.lastUpdateTextBox.Text);
        m_currentProject.Metadata.SetValue("Last Download", this.checkoutedTextBox.Text);
        m_currentProject.Metadata.SetValue("Last User", this.lastUserNameEditBox.Text);
        m_currentProject.Metadata.SetValue("Last Modified", this.modifiedTextBox.Text);
        // Group combos hold strings, so their Text is the selected group name or empty.
        m_currentProject.Metadata.SetValue("Base Group", this.baseGroupCombo.Text);
        m_currentProject.Metadata.SetValue("Scenario Group", this.scenarioGroupCombo.Text);
        m_currentProject.Metadata.SetValue("Category", GetDomainComboboxValue(this.categoryCombo));
        m_currentProject.Metadata.SetValue("Skeleton", GetDomainComboboxValue(this.skeletonCombo));
        m_currentProject.Metadata.SetValue("Model Type", GetDomainComboboxValue(this.typeCombo));
        m_currentProject.Metadata.SetValue("Network Type", GetDomainComboboxValue(this.networkCombo));
        m_currentProject.Metadata.SetValue("Prefix", this.prefixTextBox.Text);
        m_currentProject.Metadata.SetValue("City Catalogue", this.cityComboBox.Text);
        m_currentProject.Metadata.SetValue("Model Catalogue", this.modelCatalogueComboBox.Text);
        m_currentProject.Metadata.SetValue("Model (Folder) Name", this.modelNameEditBox.Text);
        m_currentProject.Metadata.SetValue("Description", this.descriptionMultiEditBox.Text.Replace("\r\n", " "));

        m_currentProject.Metadata.SaveLastModifiedNow(true);

        this.SaveDiaryInfo();

        // Sets up the runoff dataset only when an existing, consistent site folder was chosen, not
        // one to be created.
        if (!this.m_isNewSiteData && this.m_siteDataExists)
        {
          this.m_currentProject.Structure.RunoffDataset.Setup();
        }
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// Undoes the file system's directory creations, such as folders made by the add buttons.
    /// </summary>
    void cancelButton_Click(object sender, EventArgs e)
    {
      try
      {
        m_fileSytem.UndoDirectoryCreation();
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    private void btnHelp_Click(object sender, EventArgs e)
    {
      this.ShowHelp();
    }

    /// <summary>
    /// Creates an empty diary file if none exists, then hands its path to Process.Start in a normal
    /// window.
    /// </summary>
    private void showDiaryTxtFileButton_Click(object sender, EventArgs e)
    {
      try
      {
        string diaryFileFullPath = CalveNiaFileStructureHelper.GetDiaryFileLocation(m_currentProject);
        FileInfo diaryFile = new FileInfo(diaryFileFullPath);
        if (!diaryFile.Exists)
        {
          using (var stream = diaryFile.Create())
          {
            stream.Close();
          }
        }
        var startInfo = new System.Diagnostics.ProcessStartInfo(diaryFileFullPath)
        {
          WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal
        };
        System.Diagnostics.Process.Start(startInfo);
      }
      catch (Exception ex)
      {
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    /// <summary>
    /// The three path box handlers put the caret just before the last character, so the end of a
    /// long read-only path stays in view.
    /// </summary>
    private void computationFullPathEditBox_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.computationFullPathEditBox.Text.Length > 0)
        {
          this.computationFullPathEditBox.SelectionStart = this.computationFullPathEditBox.Text.Length - 1;
        }
      }
      catch (Exception)
      {
      }
    }

    private void siteFullPathEditBox_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.siteFullPathEditBox.Text.Length > 0)
        {
          this.siteFullPathEditBox.SelectionStart = this.siteFullPathEditBox.Text.Length - 1;
        }
      }
      catch (Exception)
      {
      }
    }

    private void projectFullPathEditBox_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.projectFullPathEditBox.Text.Length > 0)
        {
          this.projectFullPathEditBox.SelectionStart = this.projectFullPathEditBox.Text.Length - 1;
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// The DropDown handlers clear the highlight while the list is open; DropDownClosed restores it
    /// from the current flag and then recomputes the path and flags.
    /// </summary>
    private void siteNameComboBox_DropDown(object sender, EventArgs e)
    {
      this.siteNameComboBox.BackColor = Color.Empty;
      this.ShowTooltip(this.siteNameComboBox, null);
    }

    private void siteNameComboBox_DropDownClosed(object sender, EventArgs e)
    {
      if (this.m_isNewSiteData)
      {
        this.siteNameComboBox.Parent.Select();
        this.siteNameComboBox.BackColor = Color.LightGreen;
        this.ShowTooltip(this.siteNameComboBox, FOG.Common.Properties.Resources.NEW_SITE_DATA_WILL_BE_CREATED);
      }
      else
      {
        this.siteNameComboBox.BackColor = Color.Empty;
        this.ShowTooltip(this.siteNameComboBox, null);
      }
      this.siteNameComboBox_TextChanged();
    }

    private void computationNameComboBox_DropDown(object sender, EventArgs e)
    {
      this.computationNameComboBox.BackColor = Color.Empty;
      this.ShowTooltip(this.computationNameComboBox, null);
    }

    private void computationNameComboBox_DropDownClosed(object sender, EventArgs e)
    {
      if (this.m_isNewComputationData)
      {
        this.computationNameComboBox.Parent.Select();
        this.computationNameComboBox.BackColor = Color.LightGreen;
        this.ShowTooltip(this.computationNameComboBox, FOG.Common.Properties.Resources.NEW_COMPUTATION_DATA_WILL_BE_CREATED);
      }
      else
      {
        this.computationNameComboBox.BackColor = Color.Empty;
        this.ShowTooltip(this.computationNameComboBox, null);
      }
      this.computationNameComboBox_TextChanged();
    }
    #endregion

    /// <summary>
    /// Recomputes both name states once the form is on screen, so highlights and tooltips from
    /// construction are applied to visible controls.
    /// </summary>
    private void EditProjectDialog_Shown(object sender, EventArgs e)
    {
      this.computationNameComboBox_TextChanged();
      this.siteNameComboBox_TextChanged();
    }

    /// <summary>
    /// An empty message clears and hides the control's tooltip; otherwise it is shown at (0,
    /// Height), just under the control's bottom-left corner.
    /// </summary>
    private void ShowTooltip(Control ctrl, string message)
    {
      if (string.IsNullOrEmpty(message))
      {
        toolTip1.SetToolTip(ctrl, string.Empty);
        toolTip1.Hide(ctrl);
      }
      else
      {
        Point point = new Point(0, ctrl.Height);
        toolTip1.Show(message, ctrl, point);
      }
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the controls, applies their resources and attaches the handlers; the store,
    /// catalogue and sub-catalogue SelectedIndexChanged events drive the cascades. No handler is
    /// attached to cityComboBox, so city-dependent values are read only when other handlers run.
    /// </summary>
    void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditProjectDialog));
      this.versionGroupBox = new System.Windows.Forms.GroupBox();
      this.lastUpdateTextBox = new System.Windows.Forms.TextBox();
      this.checkoutedTextBox = new System.Windows.Forms.TextBox();
      this.versionLabel = new System.Windows.Forms.Label();
      this.lastUpdateLabel = new System.Windows.Forms.Label();
      this.versionComboBox = new System.Windows.Forms.ComboBox();
      this.engineTypeCombo = new System.Windows.Forms.ComboBox();
      this.checkoutedLabel = new System.Windows.Forms.Label();
      this.engineTypeLabel = new System.Windows.Forms.Label();
      this.cityPathLabel = new System.Windows.Forms.Label();
      this.cityFullPathEditBox = new System.Windows.Forms.TextBox();
      this.descriptionLabel = new System.Windows.Forms.Label();
      this.descriptionMultiEditBox = new System.Windows.Forms.TextBox();
      this.modelNameLabel = new System.Windows.Forms.Label();
      this.modelNameEditBox = new System.Windows.Forms.TextBox();
      this.modelCatalogueLabel = new System.Windows.Forms.Label();
      this.modelCatalogueComboBox = new System.Windows.Forms.ComboBox();
      this.projectGroupBox = new System.Windows.Forms.GroupBox();
      this.projectFullpathLabel = new System.Windows.Forms.Label();
      this.projectFullPathEditBox = new System.Windows.Forms.TextBox();
      this.modelGroupBox = new System.Windows.Forms.GroupBox();
      this.prefixLabel = new System.Windows.Forms.Label();
      this.typeLabel = new System.Windows.Forms.Label();
      this.prefixTextBox = new System.Windows.Forms.TextBox();
      this.typeCombo = new System.Windows.Forms.ComboBox();
      this.categoryLabel = new System.Windows.Forms.Label();
      this.skeletonLabel = new System.Windows.Forms.Label();
      this.skeletonCombo = new System.Windows.Forms.ComboBox();
      this.networkLabel = new System.Windows.Forms.Label();
      this.categoryCombo = new System.Windows.Forms.ComboBox();
      this.networkCombo = new System.Windows.Forms.ComboBox();
      this.groupGroupBox = new System.Windows.Forms.GroupBox();
      this.addScenarioGroupButton = new System.Windows.Forms.Button();
      this.scenarioGroupLabel = new System.Windows.Forms.Label();
      this.addBaseGroupButton = new System.Windows.Forms.Button();
      this.scenarioGroupCombo = new System.Windows.Forms.ComboBox();
      this.baseGroupLabel = new System.Windows.Forms.Label();
      this.baseGroupCombo = new System.Windows.Forms.ComboBox();
      this.newNotesLabel = new System.Windows.Forms.Label();
      this.newNotesMultiEditBox = new System.Windows.Forms.TextBox();
      this.diaryGroupBox = new System.Windows.Forms.GroupBox();
      this.showDiaryTxtFileButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.okButton = new System.Windows.Forms.Button();
      this.lastUserLabel = new System.Windows.Forms.Label();
      this.lastUserNameEditBox = new System.Windows.Forms.TextBox();
      this.userInfoGroupBox = new System.Windows.Forms.GroupBox();
      this.modifiedLabel = new System.Windows.Forms.Label();
      this.modifiedTextBox = new System.Windows.Forms.TextBox();
      this.useWorkspaceCheckBox = new System.Windows.Forms.CheckBox();
      this.siteGroupBox = new System.Windows.Forms.GroupBox();
      this.siteNameAddButton = new System.Windows.Forms.Button();
      this.siteNameComboBox = new System.Windows.Forms.ComboBox();
      this.siteNameLabel = new System.Windows.Forms.Label();
      this.siteStoreLabel = new System.Windows.Forms.Label();
      this.siteStoreCombo = new System.Windows.Forms.ComboBox();
      this.siteSubCatalogueAddButton = new System.Windows.Forms.Button();
      this.siteSubCatalogueLabel = new System.Windows.Forms.Label();
      this.siteSubCatalogueComboBox = new System.Windows.Forms.ComboBox();
      this.siteCatalogueAddButton = new System.Windows.Forms.Button();
      this.siteCatalogueLabel = new System.Windows.Forms.Label();
      this.siteCatalogueComboBox = new System.Windows.Forms.ComboBox();
      this.siteFullPathLabel = new System.Windows.Forms.Label();
      this.siteFullPathEditBox = new System.Windows.Forms.TextBox();
      this.siteCurrentFolderPathLabel = new System.Windows.Forms.Label();
      this.siteSelectPathButton = new System.Windows.Forms.Button();
      this.computationGroupBox = new System.Windows.Forms.GroupBox();
      this.computationNameAddButton = new System.Windows.Forms.Button();
      this.computationNameComboBox = new System.Windows.Forms.ComboBox();
      this.computationStoreLabel = new System.Windows.Forms.Label();
      this.computationFullPathLabel = new System.Windows.Forms.Label();
      this.computationStoreCombo = new System.Windows.Forms.ComboBox();
      this.computationFullPathEditBox = new System.Windows.Forms.TextBox();
      this.computationNameLabel = new System.Windows.Forms.Label();
      this.computationSelectPathButton = new System.Windows.Forms.Button();
      this.computationSubCatalogueAddButton = new System.Windows.Forms.Button();
      this.computationSubCatalogueLabel = new System.Windows.Forms.Label();
      this.computationSubCatalogueComboBox = new System.Windows.Forms.ComboBox();
      this.computationCatalogueAddButton = new System.Windows.Forms.Button();
      this.computationCatalogueLabel = new System.Windows.Forms.Label();
      this.computationCatalogueComboBox = new System.Windows.Forms.ComboBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.cityComboBox = new System.Windows.Forms.ComboBox();
      this.cityLabel = new System.Windows.Forms.Label();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.btnHelp = new System.Windows.Forms.Button();
      this.versionGroupBox.SuspendLayout();
      this.projectGroupBox.SuspendLayout();
      this.modelGroupBox.SuspendLayout();
      this.groupGroupBox.SuspendLayout();
      this.diaryGroupBox.SuspendLayout();
      this.userInfoGroupBox.SuspendLayout();
      this.siteGroupBox.SuspendLayout();
      this.computationGroupBox.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // versionGroupBox
      // 
      resources.ApplyResources(this.versionGroupBox, "versionGroupBox");
      this.versionGroupBox.Controls.Add(this.lastUpdateTextBox);
      this.versionGroupBox.Controls.Add(this.checkoutedTextBox);
      this.versionGroupBox.Controls.Add(this.versionLabel);
      this.versionGroupBox.Controls.Add(this.lastUpdateLabel);
      this.versionGroupBox.Controls.Add(this.versionComboBox);
      this.versionGroupBox.Controls.Add(this.engineTypeCombo);
      this.versionGroupBox.Controls.Add(this.checkoutedLabel);
      this.versionGroupBox.Controls.Add(this.engineTypeLabel);
      this.versionGroupBox.Controls.Add(this.cityPathLabel);
      this.versionGroupBox.Controls.Add(this.cityFullPathEditBox);
      this.versionGroupBox.Name = "versionGroupBox";
      this.versionGroupBox.TabStop = false;
      this.toolTip1.SetToolTip(this.versionGroupBox, resources.GetString("versionGroupBox.ToolTip"));
      // 
      // lastUpdateTextBox
      // 
      resources.ApplyResources(this.lastUpdateTextBox, "lastUpdateTextBox");
      this.lastUpdateTextBox.Name = "lastUpdateTextBox";
      this.lastUpdateTextBox.TabStop = false;
      this.toolTip1.SetToolTip(this.lastUpdateTextBox, resources.GetString("lastUpdateTextBox.ToolTip"));
      // 
      // checkoutedTextBox
      // 
      resources.ApplyResources(this.checkoutedTextBox, "checkoutedTextBox");
      this.checkoutedTextBox.Name = "checkoutedTextBox";
      this.checkoutedTextBox.TabStop = false;
      this.toolTip1.SetToolTip(this.checkoutedTextBox, resources.GetString("checkoutedTextBox.ToolTip"));
      // 
      // versionLabel
      // 
      resources.ApplyResources(this.versionLabel, "versionLabel");
      this.versionLabel.Name = "versionLabel";
      this.toolTip1.SetToolTip(this.versionLabel, resources.GetString("versionLabel.ToolTip"));
      // 
      // lastUpdateLabel
      // 
      resources.ApplyResources(this.lastUpdateLabel, "lastUpdateLabel");
      this.lastUpdateLabel.Name = "lastUpdateLabel";
      this.toolTip1.SetToolTip(this.lastUpdateLabel, resources.GetString("lastUpdateLabel.ToolTip"));
      // 
      // versionComboBox
      // 
      resources.ApplyResources(this.versionComboBox, "versionComboBox");
      this.versionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.versionComboBox.FormattingEnabled = true;
      this.versionComboBox.Name = "versionComboBox";
      this.versionComboBox.TabStop = false;
      this.toolTip1.SetToolTip(this.versionComboBox, resources.GetString("versionComboBox.ToolTip"));
      // 
      // engineTypeCombo
      // 
      resources.ApplyResources(this.engineTypeCombo, "engineTypeCombo");
      this.engineTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.engineTypeCombo.FormattingEnabled = true;
      this.engineTypeCombo.Name = "engineTypeCombo";
      this.engineTypeCombo.TabStop = false;
      this.toolTip1.SetToolTip(this.engineTypeCombo, resources.GetString("engineTypeCombo.ToolTip"));
      // 
      // checkoutedLabel
      // 
      resources.ApplyResources(this.checkoutedLabel, "checkoutedLabel");
      this.checkoutedLabel.Name = "checkoutedLabel";
      this.toolTip1.SetToolTip(this.checkoutedLabel, resources.GetString("checkoutedLabel.ToolTip"));
      // 
      // engineTypeLabel
      // 
      resources.ApplyResources(this.engineTypeLabel, "engineTypeLabel");
      this.engineTypeLabel.Name = "engineTypeLabel";
      this.toolTip1.SetToolTip(this.engineTypeLabel, resources.GetString("engineTypeLabel.ToolTip"));
      // 
      // cityPathLabel
      // 
      resources.ApplyResources(this.cityPathLabel, "cityPathLabel");
      this.cityPathLabel.Name = "cityPathLabel";
      this.toolTip1.SetToolTip(this.cityPathLabel, resources.GetString("cityPathLabel.ToolTip"));
      // 
      // cityFullPathEditBox
      // 
      resources.ApplyResources(this.cityFullPathEditBox, "cityFullPathEditBox");
      this.cityFullPathEditBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.cityFullPathEditBox.Name = "cityFullPathEditBox";
      this.cityFullPathEditBox.ReadOnly = true;
      this.toolTip1.SetToolTip(this.cityFullPathEditBox, resources.GetString("cityFullPathEditBox.ToolTip"));
      // 
      // descriptionLabel
      // 
      resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
      this.descriptionLabel.Name = "descriptionLabel";
      this.toolTip1.SetToolTip(this.descriptionLabel, resources.GetString("descriptionLabel.ToolTip"));
      // 
      // descriptionMultiEditBox
      // 
      this.descriptionMultiEditBox.AcceptsReturn = true;
      this.descriptionMultiEditBox.AcceptsTab = true;
      resources.ApplyResources(this.descriptionMultiEditBox, "descriptionMultiEditBox");
      this.descriptionMultiEditBox.Name = "descriptionMultiEditBox";
      this.toolTip1.SetToolTip(this.descriptionMultiEditBox, resources.GetString("descriptionMultiEditBox.ToolTip"));
      // 
      // modelNameLabel
      // 
      resources.ApplyResources(this.modelNameLabel, "modelNameLabel");
      this.modelNameLabel.Name = "modelNameLabel";
      this.toolTip1.SetToolTip(this.modelNameLabel, resources.GetString("modelNameLabel.ToolTip"));
      // 
      // modelNameEditBox
      // 
      resources.ApplyResources(this.modelNameEditBox, "modelNameEditBox");
      this.modelNameEditBox.Name = "modelNameEditBox";
      this.toolTip1.SetToolTip(this.modelNameEditBox, resources.GetString("modelNameEditBox.ToolTip"));
      this.modelNameEditBox.TextChanged += new System.EventHandler(this.modelNameEditBox_TextChanged);
      // 
      // modelCatalogueLabel
      // 
      resources.ApplyResources(this.modelCatalogueLabel, "modelCatalogueLabel");
      this.modelCatalogueLabel.Name = "modelCatalogueLabel";
      this.toolTip1.SetToolTip(this.modelCatalogueLabel, resources.GetString("modelCatalogueLabel.ToolTip"));
      // 
      // modelCatalogueComboBox
      // 
      resources.ApplyResources(this.modelCatalogueComboBox, "modelCatalogueComboBox");
      this.modelCatalogueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.modelCatalogueComboBox.FormattingEnabled = true;
      this.modelCatalogueComboBox.Name = "modelCatalogueComboBox";
      this.toolTip1.SetToolTip(this.modelCatalogueComboBox, resources.GetString("modelCatalogueComboBox.ToolTip"));
      // 
      // projectGroupBox
      // 
      resources.ApplyResources(this.projectGroupBox, "projectGroupBox");
      this.projectGroupBox.Controls.Add(this.projectFullpathLabel);
      this.projectGroupBox.Controls.Add(this.projectFullPathEditBox);
      this.projectGroupBox.Controls.Add(this.descriptionLabel);
      this.projectGroupBox.Controls.Add(this.descriptionMultiEditBox);
      this.projectGroupBox.Controls.Add(this.modelCatalogueComboBox);
      this.projectGroupBox.Controls.Add(this.modelNameLabel);
      this.projectGroupBox.Controls.Add(this.modelCatalogueLabel);
      this.projectGroupBox.Controls.Add(this.modelNameEditBox);
      this.projectGroupBox.Name = "projectGroupBox";
      this.projectGroupBox.TabStop = false;
      this.toolTip1.SetToolTip(this.projectGroupBox, resources.GetString("projectGroupBox.ToolTip"));
      // 
      // projectFullpathLabel
      // 
      resources.ApplyResources(this.projectFullpathLabel, "projectFullpathLabel");
      this.projectFullpathLabel.Name = "projectFullpathLabel";
      this.toolTip1.SetToolTip(this.projectFullpathLabel, resources.GetString("projectFullpathLabel.ToolTip"));
      // 
      // projectFullPathEditBox
      // 
      resources.ApplyResources(this.projectFullPathEditBox, "projectFullPathEditBox");
      this.projectFullPathEditBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.projectFullPathEditBox.Name = "projectFullPathEditBox";
      this.projectFullPathEditBox.ReadOnly = true;
      this.toolTip1.SetToolTip(this.projectFullPathEditBox, resources.GetString("projectFullPathEditBox.ToolTip"));
      this.projectFullPathEditBox.TextChanged += new System.EventHandler(this.projectFullPathEditBox_TextChanged);
      // 
      // modelGroupBox
      // 
      resources.ApplyResources(this.modelGroupBox, "modelGroupBox");
      this.modelGroupBox.Controls.Add(this.prefixLabel);
      this.modelGroupBox.Controls.Add(this.typeLabel);
      this.modelGroupBox.Controls.Add(this.prefixTextBox);
      this.modelGroupBox.Controls.Add(this.typeCombo);
      this.modelGroupBox.Controls.Add(this.categoryLabel);
      this.modelGroupBox.Controls.Add(this.skeletonLabel);
      this.modelGroupBox.Controls.Add(this.skeletonCombo);
      this.modelGroupBox.Controls.Add(this.networkLabel);
      this.modelGroupBox.Controls.Add(this.categoryCombo);
      this.modelGroupBox.Controls.Add(this.networkCombo);
      this.modelGroupBox.Name = "modelGroupBox";
      this.modelGroupBox.TabStop = false;
      this.toolTip1.SetToolTip(this.modelGroupBox, resources.GetString("modelGroupBox.ToolTip"));
      // 
      // prefixLabel
      // 
      resources.ApplyResources(this.prefixLabel, "prefixLabel");
      this.prefixLabel.Name = "prefixLabel";
      this.toolTip1.SetToolTip(this.prefixLabel, resources.GetString("prefixLabel.ToolTip"));
      this.prefixLabel.UseWaitCursor = true;
      // 
      // typeLabel
      // 
      resources.ApplyResources(this.typeLabel, "typeLabel");
      this.typeLabel.Name = "typeLabel";
      this.toolTip1.SetToolTip(this.typeLabel, resources.GetString("typeLabel.ToolTip"));
      // 
      // prefixTextBox
      // 
      resources.ApplyResources(this.prefixTextBox, "prefixTextBox");
      this.prefixTextBox.Name = "prefixTextBox";
      this.toolTip1.SetToolTip(this.prefixTextBox, resources.GetString("prefixTextBox.ToolTip"));
      this.prefixTextBox.UseWaitCursor = true;
      // 
      // typeCombo
      // 
      resources.ApplyResources(this.typeCombo, "typeCombo");
      this.typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.typeCombo.FormattingEnabled = true;
      this.typeCombo.Name = "typeCombo";
      this.toolTip1.SetToolTip(this.typeCombo, resources.GetString("typeCombo.ToolTip"));
      // 
      // categoryLabel
      // 
      resources.ApplyResources(this.categoryLabel, "categoryLabel");
      this.categoryLabel.Name = "categoryLabel";
      this.toolTip1.SetToolTip(this.categoryLabel, resources.GetString("categoryLabel.ToolTip"));
      // 
      // skeletonLabel
      // 
      resources.ApplyResources(this.skeletonLabel, "skeletonLabel");
      this.skeletonLabel.Name = "skeletonLabel";
      this.toolTip1.SetToolTip(this.skeletonLabel, resources.GetString("skeletonLabel.ToolTip"));
      // 
      // skeletonCombo
      // 
      resources.ApplyResources(this.skeletonCombo, "skeletonCombo");
      this.skeletonCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.skeletonCombo.FormattingEnabled = true;
      this.skeletonCombo.Name = "skeletonCombo";
      this.toolTip1.SetToolTip(this.skeletonCombo, resources.GetString("skeletonCombo.ToolTip"));
      // 
      // networkLabel
      // 
      resources.ApplyResources(this.networkLabel, "networkLabel");
      this.networkLabel.Name = "networkLabel";
      this.toolTip1.SetToolTip(this.networkLabel, resources.GetString("networkLabel.ToolTip"));
      // 
      // categoryCombo
      // 
      resources.ApplyResources(this.categoryCombo, "categoryCombo");
      this.categoryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.categoryCombo.FormattingEnabled = true;
      this.categoryCombo.Name = "categoryCombo";
      this.toolTip1.SetToolTip(this.categoryCombo, resources.GetString("categoryCombo.ToolTip"));
      // 
      // networkCombo
      // 
      resources.ApplyResources(this.networkCombo, "networkCombo");
      this.networkCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.networkCombo.FormattingEnabled = true;
      this.networkCombo.Name = "networkCombo";
      this.toolTip1.SetToolTip(this.networkCombo, resources.GetString("networkCombo.ToolTip"));
      // 
      // groupGroupBox
      // 
      resources.ApplyResources(this.groupGroupBox, "groupGroupBox");
      this.groupGroupBox.Controls.Add(this.addScenarioGroupButton);
      this.groupGroupBox.Controls.Add(this.scenarioGroupLabel);
      this.groupGroupBox.Controls.Add(this.addBaseGroupButton);
      this.groupGroupBox.Controls.Add(this.scenarioGroupCombo);
      this.groupGroupBox.Controls.Add(this.baseGroupLabel);
      this.groupGroupBox.Controls.Add(this.baseGroupCombo);
      this.groupGroupBox.Name = "groupGroupBox";
      this.groupGroupBox.TabStop = false;
      this.toolTip1.SetToolTip(this.groupGroupBox, resources.GetString("groupGroupBox.ToolTip"));
      // 
      // addScenarioGroupButton
      // 
      resources.ApplyResources(this.addScenarioGroupButton, "addScenarioGroupButton");
      this.addScenarioGroupButton.Name = "addScenarioGroupButton";
      this.toolTip1.SetToolTip(this.addScenarioGroupButton, resources.GetString("addScenarioGroupButton.ToolTip"));
      this.addScenarioGroupButton.UseCompatibleTextRendering = true;
      this.addScenarioGroupButton.UseVisualStyleBackColor = true;
      this.addScenarioGroupButton.Click += new System.EventHandler(this.addScenarioGroupButton_Click);
      // 
      // scenarioGroupLabel
      // 
      resources.ApplyResources(this.scenarioGroupLabel, "scenarioGroupLabel");
      this.scenarioGroupLabel.Name = "scenarioGroupLabel";
      this.toolTip1.SetToolTip(this.scenarioGroupLabel, resources.GetString("scenarioGroupLabel.ToolTip"));
      // 
      // addBaseGroupButton
      // 
      resources.ApplyResources(this.addBaseGroupButton, "addBaseGroupButton");
      this.addBaseGroupButton.Name = "addBaseGroupButton";
      this.toolTip1.SetToolTip(this.addBaseGroupButton, resources.GetString("addBaseGroupButton.ToolTip"));
      this.addBaseGroupButton.UseCompatibleTextRendering = true;
      this.addBaseGroupButton.UseVisualStyleBackColor = true;
      this.addBaseGroupButton.Click += new System.EventHandler(this.addBaseGroupButton_Click);
      // 
      // scenarioGroupCombo
      // 
      resources.ApplyResources(this.scenarioGroupCombo, "scenarioGroupCombo");
      this.scenarioGroupCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.scenarioGroupCombo.FormattingEnabled = true;
      this.scenarioGroupCombo.Name = "scenarioGroupCombo";
      this.toolTip1.SetToolTip(this.scenarioGroupCombo, resources.GetString("scenarioGroupCombo.ToolTip"));
      // 
      // baseGroupLabel
      // 
      resources.ApplyResources(this.baseGroupLabel, "baseGroupLabel");
      this.baseGroupLabel.Name = "baseGroupLabel";
      this.toolTip1.SetToolTip(this.baseGroupLabel, resources.GetString("baseGroupLabel.ToolTip"));
      // 
      // baseGroupCombo
      // 
      resources.ApplyResources(this.baseGroupCombo, "baseGroupCombo");
      this.baseGroupCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.baseGroupCombo.FormattingEnabled = true;
      this.baseGroupCombo.Name = "baseGroupCombo";
      this.toolTip1.SetToolTip(this.baseGroupCombo, resources.GetString("baseGroupCombo.ToolTip"));
      // 
      // newNotesLabel
      // 
      resources.ApplyResources(this.newNotesLabel, "newNotesLabel");
      this.newNotesLabel.Name = "newNotesLabel";
      this.toolTip1.SetToolTip(this.newNotesLabel, resources.GetString("newNotesLabel.ToolTip"));
      // 
      // newNotesMultiEditBox
      // 
      resources.ApplyResources(this.newNotesMultiEditBox, "newNotesMultiEditBox");
      this.newNotesMultiEditBox.Name = "newNotesMultiEditBox";
      this.toolTip1.SetToolTip(this.newNotesMultiEditBox, resources.GetString("newNotesMultiEditBox.ToolTip"));
      // 
      // diaryGroupBox
      // 
      resources.ApplyResources(this.diaryGroupBox, "diaryGroupBox");
      this.diaryGroupBox.Controls.Add(this.showDiaryTxtFileButton);
      this.diaryGroupBox.Controls.Add(this.newNotesLabel);
      this.diaryGroupBox.Controls.Add(this.newNotesMultiEditBox);
      this.diaryGroupBox.Name = "diaryGroupBox";
      this.diaryGroupBox.TabStop = false;
      this.toolTip1.SetToolTip(this.diaryGroupBox, resources.GetString("diaryGroupBox.ToolTip"));
      // 
      // showDiaryTxtFileButton
      // 
      resources.ApplyResources(this.showDiaryTxtFileButton, "showDiaryTxtFileButton");
      this.showDiaryTxtFileButton.Name = "showDiaryTxtFileButton";
      this.toolTip1.SetToolTip(this.showDiaryTxtFileButton, resources.GetString("showDiaryTxtFileButton.ToolTip"));
      this.showDiaryTxtFileButton.UseVisualStyleBackColor = true;
      this.showDiaryTxtFileButton.Click += new System.EventHandler(this.showDiaryTxtFileButton_Click);
      // 
      // cancelButton
      // 
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.CausesValidation = false;
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Name = "cancelButton";
      this.toolTip1.SetToolTip(this.cancelButton, resources.GetString("cancelButton.ToolTip"));
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // okButton
      // 
      resources.ApplyResources(this.okButton, "okButton");
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Name = "okButton";
      this.toolTip1.SetToolTip(this.okButton, resources.GetString("okButton.ToolTip"));
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // lastUserLabel
      // 
      resources.ApplyResources(this.lastUserLabel, "lastUserLabel");
      this.lastUserLabel.Name = "lastUserLabel";
      this.toolTip1.SetToolTip(this.lastUserLabel, resources.GetString("lastUserLabel.ToolTip"));
      // 
      // lastUserNameEditBox
      // 
      resources.ApplyResources(this.lastUserNameEditBox, "lastUserNameEditBox");
      this.lastUserNameEditBox.Name = "lastUserNameEditBox";
      this.lastUserNameEditBox.TabStop = false;
      this.toolTip1.SetToolTip(this.lastUserNameEditBox, resources.GetString("lastUserNameEditBox.ToolTip"));
      // 
      // userInfoGroupBox
      // 
      resources.ApplyResources(this.userInfoGroupBox, "userInfoGroupBox");
      this.userInfoGroupBox.Controls.Add(this.modifiedLabel);
      this.userInfoGroupBox.Controls.Add(this.modifiedTextBox);
      this.userInfoGroupBox.Controls.Add(this.lastUserNameEditBox);
      this.userInfoGroupBox.Controls.Add(this.lastUserLabel);
      this.userInfoGroupBox.Name = "userInfoGroupBox";
      this.userInfoGroupBox.TabStop = false;
      this.toolTip1.SetToolTip(this.userInfoGroupBox, resources.GetString("userInfoGroupBox.ToolTip"));
      // 
      // modifiedLabel
      // 
      resources.ApplyResources(this.modifiedLabel, "modifiedLabel");
      this.modifiedLabel.Name = "modifiedLabel";
      this.toolTip1.SetToolTip(this.modifiedLabel, resources.GetString("modifiedLabel.ToolTip"));
      // 
      // modifiedTextBox
      // 
      resources.ApplyResources(this.modifiedTextBox, "modifiedTextBox");
      this.modifiedTextBox.Name = "modifiedTextBox";
      this.modifiedTextBox.TabStop = false;
      this.toolTip1.SetToolTip(this.modifiedTextBox, resources.GetString("modifiedTextBox.ToolTip"));
      // 
      // useWorkspaceCheckBox
      // 
      resources.ApplyResources(this.useWorkspaceCheckBox, "useWorkspaceCheckBox");
      this.useWorkspaceCheckBox.Name = "useWorkspaceCheckBox";
      this.useWorkspaceCheckBox.TabStop = false;
      this.toolTip1.SetToolTip(this.useWorkspaceCheckBox, resources.GetString("useWorkspaceCheckBox.ToolTip"));
      this.useWorkspaceCheckBox.UseVisualStyleBackColor = true;
      this.useWorkspaceCheckBox.CheckedChanged += new System.EventHandler(this.useWorkspaceCheckBox_CheckedChanged);
      // 
      // siteGroupBox
      // 
      resources.ApplyResources(this.siteGroupBox, "siteGroupBox");
      this.siteGroupBox.Controls.Add(this.siteNameAddButton);
      this.siteGroupBox.Controls.Add(this.siteNameComboBox);
      this.siteGroupBox.Controls.Add(this.siteNameLabel);
      this.siteGroupBox.Controls.Add(this.siteStoreLabel);
      this.siteGroupBox.Controls.Add(this.siteStoreCombo);
      this.siteGroupBox.Controls.Add(this.siteSubCatalogueAddButton);
      this.siteGroupBox.Controls.Add(this.siteSubCatalogueLabel);
      this.siteGroupBox.Controls.Add(this.siteSubCatalogueComboBox);
      this.siteGroupBox.Controls.Add(this.siteCatalogueAddButton);
      this.siteGroupBox.Controls.Add(this.siteCatalogueLabel);
      this.siteGroupBox.Controls.Add(this.siteCatalogueComboBox);
      this.siteGroupBox.Controls.Add(this.siteFullPathLabel);
      this.siteGroupBox.Controls.Add(this.siteFullPathEditBox);
      this.siteGroupBox.Controls.Add(this.siteCurrentFolderPathLabel);
      this.siteGroupBox.Controls.Add(this.siteSelectPathButton);
      this.siteGroupBox.Name = "siteGroupBox";
      this.siteGroupBox.TabStop = false;
      this.toolTip1.SetToolTip(this.siteGroupBox, resources.GetString("siteGroupBox.ToolTip"));
      // 
      // siteNameAddButton
      // 
      resources.ApplyResources(this.siteNameAddButton, "siteNameAddButton");
      this.siteNameAddButton.Name = "siteNameAddButton";
      this.toolTip1.SetToolTip(this.siteNameAddButton, resources.GetString("siteNameAddButton.ToolTip"));
      this.siteNameAddButton.UseCompatibleTextRendering = true;
      this.siteNameAddButton.UseVisualStyleBackColor = true;
      this.siteNameAddButton.EnabledChanged += new System.EventHandler(this.siteNameAddButton_EnabledChanged);
      this.siteNameAddButton.Click += new System.EventHandler(this.siteNameAddButton_Click);
      // 
      // siteNameComboBox
      // 
      resources.ApplyResources(this.siteNameComboBox, "siteNameComboBox");
      this.siteNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.siteNameComboBox.FormattingEnabled = true;
      this.siteNameComboBox.Name = "siteNameComboBox";
      this.toolTip1.SetToolTip(this.siteNameComboBox, resources.GetString("siteNameComboBox.ToolTip"));
      this.siteNameComboBox.DropDown += new System.EventHandler(this.siteNameComboBox_DropDown);
      this.siteNameComboBox.SelectedIndexChanged += new System.EventHandler(this.siteNameComboBox_SelectedIndexChanged);
      this.siteNameComboBox.DropDownClosed += new System.EventHandler(this.siteNameComboBox_DropDownClosed);
      // 
      // siteNameLabel
      // 
      resources.ApplyResources(this.siteNameLabel, "siteNameLabel");
      this.siteNameLabel.Name = "siteNameLabel";
      this.toolTip1.SetToolTip(this.siteNameLabel, resources.GetString("siteNameLabel.ToolTip"));
      // 
      // siteStoreLabel
      // 
      resources.ApplyResources(this.siteStoreLabel, "siteStoreLabel");
      this.siteStoreLabel.Name = "siteStoreLabel";
      this.toolTip1.SetToolTip(this.siteStoreLabel, resources.GetString("siteStoreLabel.ToolTip"));
      // 
      // siteStoreCombo
      // 
      resources.ApplyResources(this.siteStoreCombo, "siteStoreCombo");
      this.siteStoreCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.siteStoreCombo.FormattingEnabled = true;
      this.siteStoreCombo.Name = "siteStoreCombo";
      this.toolTip1.SetToolTip(this.siteStoreCombo, resources.GetString("siteStoreCombo.ToolTip"));
      this.siteStoreCombo.SelectedIndexChanged += new System.EventHandler(this.siteStoreCombo_SelectedIndexChanged);
      // 
      // siteSubCatalogueAddButton
      // 
      resources.ApplyResources(this.siteSubCatalogueAddButton, "siteSubCatalogueAddButton");
      this.siteSubCatalogueAddButton.Name = "siteSubCatalogueAddButton";
      this.toolTip1.SetToolTip(this.siteSubCatalogueAddButton, resources.GetString("siteSubCatalogueAddButton.ToolTip"));
      this.siteSubCatalogueAddButton.UseCompatibleTextRendering = true;
      this.siteSubCatalogueAddButton.UseVisualStyleBackColor = true;
      this.siteSubCatalogueAddButton.EnabledChanged += new System.EventHandler(this.siteSubCatalogueAddButton_EnabledChanged);
      this.siteSubCatalogueAddButton.Click += new System.EventHandler(this.siteSubCatalogueAddButton_Click);
      // 
      // siteSubCatalogueLabel
      // 
      resources.ApplyResources(this.siteSubCatalogueLabel, "siteSubCatalogueLabel");
      this.siteSubCatalogueLabel.Name = "siteSubCatalogueLabel";
      this.toolTip1.SetToolTip(this.siteSubCatalogueLabel, resources.GetString("siteSubCatalogueLabel.ToolTip"));
      // 
      // siteSubCatalogueComboBox
      // 
      resources.ApplyResources(this.siteSubCatalogueComboBox, "siteSubCatalogueComboBox");
      this.siteSubCatalogueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.siteSubCatalogueComboBox.FormattingEnabled = true;
      this.siteSubCatalogueComboBox.Name = "siteSubCatalogueComboBox";
      this.toolTip1.SetToolTip(this.siteSubCatalogueComboBox, resources.GetString("siteSubCatalogueComboBox.ToolTip"));
      this.siteSubCatalogueComboBox.SelectedIndexChanged += new System.EventHandler(this.siteSubCatalogueComboBox_SelectedIndexChanged);
      // 
      // siteCatalogueAddButton
      // 
      resources.ApplyResources(this.siteCatalogueAddButton, "siteCatalogueAddButton");
      this.siteCatalogueAddButton.Name = "siteCatalogueAddButton";
      this.toolTip1.SetToolTip(this.siteCatalogueAddButton, resources.GetString("siteCatalogueAddButton.ToolTip"));
      this.siteCatalogueAddButton.UseCompatibleTextRendering = true;
      this.siteCatalogueAddButton.UseVisualStyleBackColor = true;
      this.siteCatalogueAddButton.EnabledChanged += new System.EventHandler(this.siteCatalogueAddButton_EnabledChanged);
      this.siteCatalogueAddButton.Click += new System.EventHandler(this.siteCatalogueAddButton_Click);
      // 
      // siteCatalogueLabel
      // 
      resources.ApplyResources(this.siteCatalogueLabel, "siteCatalogueLabel");
      this.siteCatalogueLabel.Name = "siteCatalogueLabel";
      this.toolTip1.SetToolTip(this.siteCatalogueLabel, resources.GetString("siteCatalogueLabel.ToolTip"));
      // 
      // siteCatalogueComboBox
      // 
      resources.ApplyResources(this.siteCatalogueComboBox, "siteCatalogueComboBox");
      this.siteCatalogueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.siteCatalogueComboBox.FormattingEnabled = true;
      this.siteCatalogueComboBox.Name = "siteCatalogueComboBox";
      this.toolTip1.SetToolTip(this.siteCatalogueComboBox, resources.GetString("siteCatalogueComboBox.ToolTip"));
      this.siteCatalogueComboBox.SelectedIndexChanged += new System.EventHandler(this.siteCatalogueComboBox_SelectedIndexChanged);
      // 
      // siteFullPathLabel
      // 
      resources.ApplyResources(this.siteFullPathLabel, "siteFullPathLabel");
      this.siteFullPathLabel.Name = "siteFullPathLabel";
      this.toolTip1.SetToolTip(this.siteFullPathLabel, resources.GetString("siteFullPathLabel.ToolTip"));
      // 
      // siteFullPathEditBox
      // 
      resources.ApplyResources(this.siteFullPathEditBox, "siteFullPathEditBox");
      this.siteFullPathEditBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.siteFullPathEditBox.Name = "siteFullPathEditBox";
      this.siteFullPathEditBox.ReadOnly = true;
      this.toolTip1.SetToolTip(this.siteFullPathEditBox, resources.GetString("siteFullPathEditBox.ToolTip"));
      this.siteFullPathEditBox.TextChanged += new System.EventHandler(this.siteFullPathEditBox_TextChanged);
      // 
      // siteCurrentFolderPathLabel
      // 
      resources.ApplyResources(this.siteCurrentFolderPathLabel, "siteCurrentFolderPathLabel");
      this.siteCurrentFolderPathLabel.Name = "siteCurrentFolderPathLabel";
      this.toolTip1.SetToolTip(this.siteCurrentFolderPathLabel, resources.GetString("siteCurrentFolderPathLabel.ToolTip"));
      // 
      // siteSelectPathButton
      // 
      resources.ApplyResources(this.siteSelectPathButton, "siteSelectPathButton");
      this.siteSelectPathButton.Name = "siteSelectPathButton";
      this.toolTip1.SetToolTip(this.siteSelectPathButton, resources.GetString("siteSelectPathButton.ToolTip"));
      this.siteSelectPathButton.UseCompatibleTextRendering = true;
      this.siteSelectPathButton.UseVisualStyleBackColor = true;
      this.siteSelectPathButton.Click += new System.EventHandler(this.siteSelectPathButton_Click);
      // 
      // computationGroupBox
      // 
      resources.ApplyResources(this.computationGroupBox, "computationGroupBox");
      this.computationGroupBox.Controls.Add(this.computationNameAddButton);
      this.computationGroupBox.Controls.Add(this.computationNameComboBox);
      this.computationGroupBox.Controls.Add(this.computationStoreLabel);
      this.computationGroupBox.Controls.Add(this.computationFullPathLabel);
      this.computationGroupBox.Controls.Add(this.computationStoreCombo);
      this.computationGroupBox.Controls.Add(this.computationFullPathEditBox);
      this.computationGroupBox.Controls.Add(this.computationNameLabel);
      this.computationGroupBox.Controls.Add(this.computationSelectPathButton);
      this.computationGroupBox.Controls.Add(this.computationSubCatalogueAddButton);
      this.computationGroupBox.Controls.Add(this.computationSubCatalogueLabel);
      this.computationGroupBox.Controls.Add(this.computationSubCatalogueComboBox);
      this.computationGroupBox.Controls.Add(this.computationCatalogueAddButton);
      this.computationGroupBox.Controls.Add(this.computationCatalogueLabel);
      this.computationGroupBox.Controls.Add(this.computationCatalogueComboBox);
      this.computationGroupBox.Name = "computationGroupBox";
      this.computationGroupBox.TabStop = false;
      this.toolTip1.SetToolTip(this.computationGroupBox, resources.GetString("computationGroupBox.ToolTip"));
      // 
      // computationNameAddButton
      // 
      resources.ApplyResources(this.computationNameAddButton, "computationNameAddButton");
      this.computationNameAddButton.Name = "computationNameAddButton";
      this.toolTip1.SetToolTip(this.computationNameAddButton, resources.GetString("computationNameAddButton.ToolTip"));
      this.computationNameAddButton.UseCompatibleTextRendering = true;
      this.computationNameAddButton.UseVisualStyleBackColor = true;
      this.computationNameAddButton.EnabledChanged += new System.EventHandler(this.computationNameAddButton_EnabledChanged);
      this.computationNameAddButton.Click += new System.EventHandler(this.computationNameAddButton_Click);
      // 
      // computationNameComboBox
      // 
      resources.ApplyResources(this.computationNameComboBox, "computationNameComboBox");
      this.computationNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.computationNameComboBox.FormattingEnabled = true;
      this.computationNameComboBox.Name = "computationNameComboBox";
      this.toolTip1.SetToolTip(this.computationNameComboBox, resources.GetString("computationNameComboBox.ToolTip"));
      this.computationNameComboBox.DropDown += new System.EventHandler(this.computationNameComboBox_DropDown);
      this.computationNameComboBox.SelectedIndexChanged += new System.EventHandler(this.computationNameComboBox_SelectedIndexChanged);
      this.computationNameComboBox.DropDownClosed += new System.EventHandler(this.computationNameComboBox_DropDownClosed);
      // 
      // computationStoreLabel
      // 
      resources.ApplyResources(this.computationStoreLabel, "computationStoreLabel");
      this.computationStoreLabel.Name = "computationStoreLabel";
      this.toolTip1.SetToolTip(this.computationStoreLabel, resources.GetString("computationStoreLabel.ToolTip"));
      // 
      // computationFullPathLabel
      // 
      resources.ApplyResources(this.computationFullPathLabel, "computationFullPathLabel");
      this.computationFullPathLabel.Name = "computationFullPathLabel";
      this.toolTip1.SetToolTip(this.computationFullPathLabel, resources.GetString("computationFullPathLabel.ToolTip"));
      // 
      // computationStoreCombo
      // 
      resources.ApplyResources(this.computationStoreCombo, "computationStoreCombo");
      this.computationStoreCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.computationStoreCombo.FormattingEnabled = true;
      this.computationStoreCombo.Name = "computationStoreCombo";
      this.toolTip1.SetToolTip(this.computationStoreCombo, resources.GetString("computationStoreCombo.ToolTip"));
      this.computationStoreCombo.SelectedIndexChanged += new System.EventHandler(this.computationStoreCombo_SelectedIndexChanged);
      // 
      // computationFullPathEditBox
      // 
      resources.ApplyResources(this.computationFullPathEditBox, "computationFullPathEditBox");
      this.computationFullPathEditBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.computationFullPathEditBox.Name = "computationFullPathEditBox";
      this.computationFullPathEditBox.ReadOnly = true;
      this.toolTip1.SetToolTip(this.computationFullPathEditBox, resources.GetString("computationFullPathEditBox.ToolTip"));
      this.computationFullPathEditBox.TextChanged += new System.EventHandler(this.computationFullPathEditBox_TextChanged);
      // 
      // computationNameLabel
      // 
      resources.ApplyResources(this.computationNameLabel, "computationNameLabel");
      this.computationNameLabel.Name = "computationNameLabel";
      this.toolTip1.SetToolTip(this.computationNameLabel, resources.GetString("computationNameLabel.ToolTip"));
      // 
      // computationSelectPathButton
      // 
      resources.ApplyResources(this.computationSelectPathButton, "computationSelectPathButton");
      this.computationSelectPathButton.Name = "computationSelectPathButton";
      this.toolTip1.SetToolTip(this.computationSelectPathButton, resources.GetString("computationSelectPathButton.ToolTip"));
      this.computationSelectPathButton.UseCompatibleTextRendering = true;
      this.computationSelectPathButton.UseVisualStyleBackColor = true;
      this.computationSelectPathButton.Click += new System.EventHandler(this.computationSelectPathButton_Click);
      // 
      // computationSubCatalogueAddButton
      // 
      resources.ApplyResources(this.computationSubCatalogueAddButton, "computationSubCatalogueAddButton");
      this.computationSubCatalogueAddButton.Name = "computationSubCatalogueAddButton";
      this.toolTip1.SetToolTip(this.computationSubCatalogueAddButton, resources.GetString("computationSubCatalogueAddButton.ToolTip"));
      this.computationSubCatalogueAddButton.UseCompatibleTextRendering = true;
      this.computationSubCatalogueAddButton.UseVisualStyleBackColor = true;
      this.computationSubCatalogueAddButton.EnabledChanged += new System.EventHandler(this.computationSubCatalogueAddButton_EnabledChanged);
      this.computationSubCatalogueAddButton.Click += new System.EventHandler(this.computationSubCatalogueAddButton_Click);
      // 
      // computationSubCatalogueLabel
      // 
      resources.ApplyResources(this.computationSubCatalogueLabel, "computationSubCatalogueLabel");
      this.computationSubCatalogueLabel.Name = "computationSubCatalogueLabel";
      this.toolTip1.SetToolTip(this.computationSubCatalogueLabel, resources.GetString("computationSubCatalogueLabel.ToolTip"));
      // 
      // computationSubCatalogueComboBox
      // 
      resources.ApplyResources(this.computationSubCatalogueComboBox, "computationSubCatalogueComboBox");
      this.computationSubCatalogueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.computationSubCatalogueComboBox.FormattingEnabled = true;
      this.computationSubCatalogueComboBox.Name = "computationSubCatalogueComboBox";
      this.toolTip1.SetToolTip(this.computationSubCatalogueComboBox, resources.GetString("computationSubCatalogueComboBox.ToolTip"));
      this.computationSubCatalogueComboBox.SelectedIndexChanged += new System.EventHandler(this.computationSubCatalogueComboBox_SelectedIndexChanged);
      // 
      // computationCatalogueAddButton
      // 
      resources.ApplyResources(this.computationCatalogueAddButton, "computationCatalogueAddButton");
      this.computationCatalogueAddButton.Name = "computationCatalogueAddButton";
      this.toolTip1.SetToolTip(this.computationCatalogueAddButton, resources.GetString("computationCatalogueAddButton.ToolTip"));
      this.computationCatalogueAddButton.UseCompatibleTextRendering = true;
      this.computationCatalogueAddButton.UseVisualStyleBackColor = true;
      this.computationCatalogueAddButton.EnabledChanged += new System.EventHandler(this.computationCatalogueAddButton_EnabledChanged);
      this.computationCatalogueAddButton.Click += new System.EventHandler(this.computationCatalogueAddButton_Click);
      // 
      // computationCatalogueLabel
      // 
      resources.ApplyResources(this.computationCatalogueLabel, "computationCatalogueLabel");
      this.computationCatalogueLabel.Name = "computationCatalogueLabel";
      this.toolTip1.SetToolTip(this.computationCatalogueLabel, resources.GetString("computationCatalogueLabel.ToolTip"));
      // 
      // computationCatalogueComboBox
      // 
      resources.ApplyResources(this.computationCatalogueComboBox, "computationCatalogueComboBox");
      this.computationCatalogueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.computationCatalogueComboBox.FormattingEnabled = true;
      this.computationCatalogueComboBox.Name = "computationCatalogueComboBox";
      this.toolTip1.SetToolTip(this.computationCatalogueComboBox, resources.GetString("computationCatalogueComboBox.ToolTip"));
      this.computationCatalogueComboBox.SelectedIndexChanged += new System.EventHandler(this.computationCatalogueComboBox_SelectedIndexChanged);
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.cityComboBox);
      this.groupBox1.Controls.Add(this.cityLabel);
      this.groupBox1.Controls.Add(this.projectGroupBox);
      this.groupBox1.Controls.Add(this.siteGroupBox);
      this.groupBox1.Controls.Add(this.computationGroupBox);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      this.toolTip1.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
      // 
      // cityComboBox
      // 
      resources.ApplyResources(this.cityComboBox, "cityComboBox");
      this.cityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cityComboBox.FormattingEnabled = true;
      this.cityComboBox.Name = "cityComboBox";
      this.toolTip1.SetToolTip(this.cityComboBox, resources.GetString("cityComboBox.ToolTip"));
      // 
      // cityLabel
      // 
      resources.ApplyResources(this.cityLabel, "cityLabel");
      this.cityLabel.Name = "cityLabel";
      this.toolTip1.SetToolTip(this.cityLabel, resources.GetString("cityLabel.ToolTip"));
      // 
      // btnHelp
      // 
      resources.ApplyResources(this.btnHelp, "btnHelp");
      this.btnHelp.Name = "btnHelp";
      this.toolTip1.SetToolTip(this.btnHelp, resources.GetString("btnHelp.ToolTip"));
      this.btnHelp.UseVisualStyleBackColor = true;
      this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
      // 
      // EditProjectDialog
      // 
      this.AcceptButton = this.okButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.CancelButton = this.cancelButton;
      this.Controls.Add(this.btnHelp);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.useWorkspaceCheckBox);
      this.Controls.Add(this.userInfoGroupBox);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.diaryGroupBox);
      this.Controls.Add(this.groupGroupBox);
      this.Controls.Add(this.modelGroupBox);
      this.Controls.Add(this.versionGroupBox);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Name = "EditProjectDialog";
      this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.Shown += new System.EventHandler(this.EditProjectDialog_Shown);
      this.versionGroupBox.ResumeLayout(false);
      this.versionGroupBox.PerformLayout();
      this.projectGroupBox.ResumeLayout(false);
      this.projectGroupBox.PerformLayout();
      this.modelGroupBox.ResumeLayout(false);
      this.modelGroupBox.PerformLayout();
      this.groupGroupBox.ResumeLayout(false);
      this.groupGroupBox.PerformLayout();
      this.diaryGroupBox.ResumeLayout(false);
      this.diaryGroupBox.PerformLayout();
      this.userInfoGroupBox.ResumeLayout(false);
      this.userInfoGroupBox.PerformLayout();
      this.siteGroupBox.ResumeLayout(false);
      this.siteGroupBox.PerformLayout();
      this.computationGroupBox.ResumeLayout(false);
      this.computationGroupBox.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    #region Private variables
    /// <summary>
    /// Holds toolTip1 and is disposed in Dispose.
    /// </summary>
    System.ComponentModel.IContainer components;
    GroupBox versionGroupBox;
    Label cityPathLabel;
    TextBox cityFullPathEditBox;
    Label checkoutedLabel;
    TextBox checkoutedTextBox;
    Label descriptionLabel;
    TextBox descriptionMultiEditBox;
    Label modelNameLabel;
    TextBox modelNameEditBox;
    Label modelCatalogueLabel;
    ComboBox modelCatalogueComboBox;
    GroupBox projectGroupBox;
    Label projectFullpathLabel;
    TextBox projectFullPathEditBox;
    GroupBox modelGroupBox;
    Label networkLabel;
    ComboBox networkCombo;
    Label skeletonLabel;
    ComboBox skeletonCombo;
    Label categoryLabel;
    ComboBox categoryCombo;
    Label typeLabel;
    ComboBox typeCombo;
    GroupBox groupGroupBox;
    Label baseGroupLabel;
    /// <summary>
    /// Items are strings gathered from all projects or added through the add-group buttons.
    /// </summary>
    ComboBox baseGroupCombo;
    Label scenarioGroupLabel;
    ComboBox scenarioGroupCombo;
    Button addScenarioGroupButton;
    Button addBaseGroupButton;
    Label newNotesLabel;
    TextBox newNotesMultiEditBox;
    GroupBox diaryGroupBox;
    Button showDiaryTxtFileButton;
    Button cancelButton;
    Button okButton;
    Label versionLabel;
    ComboBox versionComboBox;
    Label lastUpdateLabel;
    TextBox lastUpdateTextBox;
    Label lastUserLabel;
    TextBox lastUserNameEditBox;
    GroupBox userInfoGroupBox;
    ComboBox engineTypeCombo;
    Label engineTypeLabel;
    Label prefixLabel;
    TextBox prefixTextBox;
    Label modifiedLabel;
    TextBox modifiedTextBox;
    CheckBox useWorkspaceCheckBox;
    GroupBox siteGroupBox;
    Label siteNameLabel;
    Label siteStoreLabel;
    /// <summary>
    /// Items are IMetadataDomainEntry objects from LoadStoreCombo; the same applies to
    /// computationStoreCombo.
    /// </summary>
    ComboBox siteStoreCombo;
    Button siteSubCatalogueAddButton;
    Label siteSubCatalogueLabel;
    ComboBox siteSubCatalogueComboBox;
    Button siteCatalogueAddButton;
    Label siteCatalogueLabel;
    ComboBox siteCatalogueComboBox;
    Label siteFullPathLabel;
    TextBox siteFullPathEditBox;
    Label siteCurrentFolderPathLabel;
    Button siteSelectPathButton;
    GroupBox computationGroupBox;
    Label computationStoreLabel;
    Label computationFullPathLabel;
    ComboBox computationStoreCombo;
    TextBox computationFullPathEditBox;
    Label computationNameLabel;
    Button computationSelectPathButton;
    Button computationSubCatalogueAddButton;
    Label computationSubCatalogueLabel;
    ComboBox computationSubCatalogueComboBox;
    Button computationCatalogueAddButton;
    Label computationCatalogueLabel;
    ComboBox computationCatalogueComboBox;
    GroupBox groupBox1;
    /// <summary>
    /// Items are DirectoryInfo objects; the store handlers and the model path cast its SelectedItem
    /// without a type check.
    /// </summary>
    ComboBox cityComboBox;
    Label cityLabel;
    ToolTip toolTip1;
    Button siteNameAddButton;
    /// <summary>
    /// Items are DirectoryInfo objects from the reload or plain strings added by
    /// siteNameAddButton_Click, so the code reads its Text rather than casting the selection.
    /// </summary>
    ComboBox siteNameComboBox;
    Button computationNameAddButton;
    ComboBox computationNameComboBox;
    Button btnHelp;

    #endregion
  }
}
