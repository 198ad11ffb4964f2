/*
 * Base for a project tied to an ArcMap document. Init records the configuration manager, resolves
 * the mxd path and its directory, and takes or loads metadata; it must come before LoadProject,
 * which reads that configuration. LoadProject then builds the structure and settings once, guarded
 * by m_initialized. The three close paths (save with prompt, automatic save, no save) all tear
 * down through CloseProjectNoSave, which stores settings, terminates results, destroys the
 * structure and clears the flag. DeleteProject closes with automatic save, then removes the model
 * geodatabase and the project directory. Subclasses supply the structure, content cutter, data
 * importer and UI culture update.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geoprocessing;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;
using FOG.Project.Dockables;
using FOG.Project.ProjectManagement;
using FOG.Project.Structure;
using ESRI.ArcGIS.Framework;
using FOG.Project.Settings;
using FOG.Project.Settings.Manager;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project
{
  public abstract class CalveNia : ICalveNia, ICalveNiaLicense, ICalveNiaInitialize
  {
    /// <summary>
    /// Looked up and executed by SaveProject, and only when the project being closed is the
    /// document currently open in ArcMap.
    /// </summary>
    private const string ARCMAP_SAVE_COMMAND_GUID = "{119591DB-0255-11D2-8D20-080009EE4E51}"; // ESRI.ArcMAP.Internal.UnspecifiedCommands.Save Document
    /// <summary>
    /// Set only after loading succeeds and cleared by CloseProjectNoSave; every close path returns
    /// early while it is false, so closing an unloaded project does nothing.
    /// </summary>
    protected bool m_initialized = false;
    /// <summary>
    /// Created during loading and set to null on close, so Structure is null before LoadProject and
    /// after any close.
    /// </summary>
    protected IFogStructure m_structure;

    //project products
    protected ICalveNiaDataImporter m_dataTransferer;
    /// <summary>
    /// Filled lazily by GuiConfiguration when still null.
    /// </summary>
    protected ICalveNiaGuiConfiguration m_guiConfiguration;
    /// <summary>
    /// Stays null until loading finishes, and GetDemoModeUsage reports None until then.
    /// </summary>
    protected IDemoModeCondition m_demoModeCondition;

    #region -constructor-
    /// <summary>
    /// Empty-string defaults keep the paths non-null when Init is given an mxd file that does not
    /// exist.
    /// </summary>
    protected CalveNia()
    {
      ProjectType = ProjectTypes.None;
      MxdFilePath = String.Empty;
      ProjectPath = String.Empty;

      DockableWindowImplementations = new DockableWindowImplementationRegistry();
    }
    #endregion

    public abstract void UpdateProjectUiCulture();
    public abstract ICalveNiaDataImporter DataTransferer { get; }
    protected abstract FogStructure CreateStructure();
    protected abstract CalveNiaContentCutter CreateProjectCutter();

    #region -public methods-
    /// <summary>
    /// ConfigurationManager is assigned first because LoadMetaData reads it. For a missing mxd file
    /// the paths keep their empty defaults, so metadata is then loaded for an empty project path.
    /// </summary>
    public void Init(IFogConfigurationManager configManager, string mxdFilePath, ICalveNiaMetadata metadata)
    {
      ConfigurationManager = configManager;

      FileInfo mxdProjectFileInfo = new FileInfo(mxdFilePath);
      if (mxdProjectFileInfo.Exists)
      {
        MxdFilePath = mxdProjectFileInfo.FullName;
        ProjectPath = mxdProjectFileInfo.Directory.FullName;
      }

      //load metadata
      if (metadata == null) LoadMetaData(ProjectPath);
      else Metadata = metadata;
    }

    public IFogConfigurationManager ConfigurationManager { get; private set; }
    public ICalveNiaFactory Factory { get; set; }
    public IFogSettingsManager SettingsManager { get; private set; }
    /// <summary>
    /// Called during loading after the structure is initialized; the returned manager receives this
    /// project and is loaded immediately.
    /// </summary>
    protected virtual IFogSettingsManager CreateProjectSpecificSettingsManager()
    {
      return new FogSettingManager(this);
    }
    public ICalveNiaMetadata Metadata { get; private set; }
    public string MxdFilePath { get; private set; }
    public virtual string DemoLicenseMessage { get { return FOG.Common.Properties.Resources.DEMO_VERSION; } }
    public string ProjectPath { get; private set; }
    /// <summary>
    /// Reads Structure.Application, so it needs a loaded project.
    /// </summary>
    public IWin32Window OwnerHWnd { get { return CommonUtils.GetWin32ApplicationWnd(Structure.Application.hWnd); } }
    public ProjectTypes ProjectType { get; protected set; }
    public IFOGBaseProjectConfiguration Configuration { get; private set; }
    /// <summary>
    /// Calling this again after a successful load does nothing. A data-inconsistency exception
    /// passes through unchanged, and any other failure is wrapped as "Can't load project".
    /// m_initialized stays false on failure, so a later call rebuilds everything.
    /// </summary>
    public void LoadProject()
    {
      try
      {
        if (m_initialized) return;
        InitializeNewlyCreatedProjectInstance();
        m_initialized = true;
      }
      catch (FogDataInconsistencyException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new Exception("Can't load project", e);
      }
    }

    /// <summary>
    /// Order matters: the configuration must exist before CreateStructure, the structure's Init
    /// runs before the settings manager is created and loaded, and the metadata spatial reference
    /// is assigned before the structure's final initialization step. Metadata must already be set
    /// by Init.
    /// </summary>
    private void InitializeNewlyCreatedProjectInstance()
    {
      Configuration = ConfigurationManager.GetProjectConfiguration(ProjectType);
      m_structure = CreateStructure();
      ((IFogStructureInitialize)m_structure).Init();
      SettingsManager = CreateProjectSpecificSettingsManager();
      SettingsManager.Load();


      //set distance spatial reference from metadata
      ISpatialReference distanceSpatialReference = Metadata.DistanceSpatialReference;
      // A null reference in metadata leaves the structure's own calculation spatial reference
      // unchanged.
      if (distanceSpatialReference != null) m_structure.CalculationSpatialReference = distanceSpatialReference;
      try
      {
        ((IFogStructureInitialize)m_structure).InitializeNewlyCreatedStructure();
      }
      catch (Exception exception)
      {
        throw new Exception("Can't initialize structure", exception);
      }

      // Demo-mode checks become active only after the structure has been fully initialized.
      SetDemoModeCondition();
    }

    /// <summary>
    /// Subclasses may override this; if no condition is assigned, GetDemoModeUsage returns None.
    /// </summary>
    protected virtual void SetDemoModeCondition()
    {
      m_demoModeCondition = new DemoModeCondition(){Structure = Structure};
    }

    /// <summary>
    /// Pending edits are offered for saving before teardown. Plugin factories are told to dispose
    /// their structure only after the project's own structure is destroyed. Management exceptions
    /// pass through, and other errors are wrapped with the project path appended.
    /// </summary>
    public void CloseProject()
    {
      try
      {
        if (!m_initialized) return;
        SaveProjectWithUi();
        CloseProjectNoSave();
        // Plugin disposal happens only when the configuration manager also implements
        // IFogPluginFactoriesProvider and exposes a factory list.
        IFogPluginFactoriesProvider provider = ConfigurationManager as IFogPluginFactoriesProvider;
        if(provider != null && provider.PluginFactories.ListFactories != null)
        {
          foreach (IPluginFactory factory in provider.PluginFactories.ListFactories)
          {
            factory.DisposeFogStructure();
          }
        }
      }
      catch (CalveNiaManagementException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new CalveNiaManagementException(Common.Properties.Resources.PROJECT_CANT_CLOSE + string.Format(" '{0}'", ProjectPath), e);
      }
    }

    /// <summary>
    /// Used by DeleteProject: it saves without asking the user and then tears down.
    /// </summary>
    private void CloseProjectAutoSave()
    {
      try
      {
        if (!m_initialized) return;
        SaveProject();
        CloseProjectNoSave();
      }
      catch (CalveNiaManagementException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new CalveNiaManagementException(Common.Properties.Resources.PROJECT_CANT_CLOSE + string.Format(" '{0}'", ProjectPath), e);
      }
    }

    /// <summary>
    /// Settings are stored while the structure still exists, and results are terminated before the
    /// structure is destroyed. The wait for finalizers between the two collections lets the second
    /// collection reclaim objects whose finalizers just ran. If a step throws, m_initialized stays
    /// true.
    /// </summary>
    private void CloseProjectNoSave()
    {
      try
      {
        if (!m_initialized) return;
        SettingsManager.Store();
        SettingsManager = null;

        Configuration = null;

        m_structure.Simulation.ResultManager.Terminate();

        m_structure.Destroy();
        m_structure = null;


        m_initialized = false;
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
      }
      catch (Exception e)
      {
        throw new CalveNiaManagementException(Common.Properties.Resources.PROJECT_CANT_CLOSE + string.Format(" '{0}'", ProjectPath), e);
      }
    }

    /// <summary>
    /// Forms are closed from the last index down because closing one removes it from
    /// Application.OpenForms, which would shift the remaining indexes in a forward loop. Dockable
    /// windows are only hidden, and only while a structure exists. Any failure while scanning is
    /// ignored.
    /// </summary>
    public void CloseAllWindows(UID[] exceptDockables)
    {
      //close all open window forms
      for (int i = Application.OpenForms.Count - 1; i >= 0; i--) Application.OpenForms[i].Close();

      //hide all open dockable windows
      if (Structure != null)
      {
        try
        {
          IDockableWindowManager dockableWindowManager = (IDockableWindowManager) Structure.Application;
          //find all dockable windows of loaded types
          foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
          {
            // Only exported types from assemblies named with the FOG prefix (FOG.* and Fog.*) are
            // scanned for dockable window definitions.
            if (assembly.GetName().Name.StartsWith("FOG", StringComparison.OrdinalIgnoreCase))
            {
              foreach (Type type in assembly.GetExportedTypes())
              {
                Type iDockableWindowDefType = type.GetInterface(typeof(IDockableWindowDef).FullName);
                if (iDockableWindowDefType != null)
                {
                  try
                  {
                    // The window id is the type's GUID in braced "B" format, matching how the
                    // dockable window manager looks it up.
                    UID dockableWindowGuid = new UIDClass() {Value = type.GUID.ToString("B")};
                    // A null exceptDockables hides every visible match; otherwise entries are
                    // matched with UID.Compare. An error on one type is swallowed so the other
                    // types are still checked.
                    if (exceptDockables == null || !Array.Exists(exceptDockables,
                      uid => uid.Compare(dockableWindowGuid)))
                    {
                      IDockableWindow dockableWindow = dockableWindowManager.GetDockableWindow(dockableWindowGuid);
                      if (dockableWindow != null && dockableWindow.IsVisible())
                        dockableWindow.Show(false);
                    }
                  }
                  catch (Exception)
                  {
                  }
                }
              }
            }
          }
        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// Created once per project instance on first access unless already set.
    /// </summary>
    public virtual ICalveNiaGuiConfiguration GuiConfiguration
    {
      get
      {
        if(m_guiConfiguration == null) m_guiConfiguration = new BaseProjectGuiConfiguration(this);
        return m_guiConfiguration;
      }
    }

    /// <summary>
    /// Nothing happens unless the dialog returns OK. Without a new site directory only the metadata
    /// is updated. With one, only CIS projects continue, and other types return without updating
    /// metadata.
    /// </summary>
    public virtual void Edit(ICalveNiaRepository projectRepository)
    {
      using (EditProjectDialog form = new EditProjectDialog(projectRepository))
      {
        if (form.ShowDialog(this.OwnerHWnd) == DialogResult.OK)
        {
          if (form.NewSiteDir != null)
          {
            if (ProjectType != ProjectTypes.CIS) return;

            DirectoryInfo sourceSiteTemplatePath = GetSourceSiteTemplatePath(ProjectType, Metadata.MapSpatialReference);
            // When no template path is configured, the repository is asked to create the model
            // template and the lookup is repeated once.
            if (sourceSiteTemplatePath == null)
            {
              projectRepository.GetCreateModelTemplate(ProjectType, Metadata.MapSpatialReference, 0);
              sourceSiteTemplatePath = GetSourceSiteTemplatePath(ProjectType, Metadata.MapSpatialReference);
            } 
            
            if(sourceSiteTemplatePath == null || !sourceSiteTemplatePath.Exists || sourceSiteTemplatePath.Parent == null || form.NewSiteDir == null) throw new Exception("Source directory does not exist or has no parent");
            // Copies from the template path's grandparent directory into the parent of the new
            // site directory.
            FogFileCopierProcess process = new FogFileCopierProcess(ConfigurationManager, sourceSiteTemplatePath.Parent.Parent, form.NewSiteDir.Parent);

            int processResult = process.StartProcess(Common.Properties.Resources.COPYING_SITE_FILES);
            // NoSourceSelected removes the site folder already present in the new directory and
            // updates metadata; NoFilesCopied updates metadata and reports failure. Any other code
            // leaves things as they are.
            switch (processResult)
            {
              case (int) FogFileCopyResultCodes.NoSourceSelected:
                try
                {
                  DirectoryInfo[] rootSiteFiles = form.NewSiteDir.GetDirectories(
                    ConfigurationManager.RepositoryDescription.GdbSiteFolderName, SearchOption.TopDirectoryOnly);
                  if (rootSiteFiles.Any()) { rootSiteFiles[0].Delete(); }
                  Metadata.Update(projectRepository.IsWorkspace, true);

                  throw new FogValidationException(Common.Properties.Resources.SITE_DATA_HAS_NOT_BEEN_CREATED);
                }
                catch (Exception ex)
                {
                  Metadata.Update(projectRepository.IsWorkspace, true);
                  throw new FogValidationException(Common.Properties.Resources.REPOSITORY_CANT_ROLLBACK_OPERATION, ex);
                }
              case (int) FogFileCopyResultCodes.NoFilesCopied:
                Metadata.Update(projectRepository.IsWorkspace, true);
                throw new FogValidationException(
                  Common.Properties.Resources.NEW_SITE_DATA_HAS_NOT_BEEN_CREATED);
              case (int) FogFileCopyResultCodes.Success:
                // On success the runoff dataset is set up again over the copied site data.
                Structure.RunoffDataset.Setup();
                break;
            }
          }
          else
          {
            Metadata.Update(projectRepository.IsWorkspace, true);
          }
        }
      }
    }
    /// <summary>
    /// Returns null when no path is configured for this type and spatial reference; the directory
    /// is not checked for existence here.
    /// </summary>
    protected DirectoryInfo GetSourceSiteTemplatePath(ProjectTypes projectType, ISpatialReference mapSpatialReference)
    {
      String pathPart = ConfigurationManager.GetTemplateCustomSiteGDBPath(projectType, mapSpatialReference);
      if (String.IsNullOrEmpty(pathPart)) return null;
      return new DirectoryInfo(pathPart);
    }

    /// <summary>
    /// Stays false until CheckIfProjectIsTooOld runs.
    /// </summary>
    public bool IsTooOld { get; private set; }

    public IDockableWindowImplementations DockableWindowImplementations
    {
      get; private set;
    }

    /// <summary>
    /// Any failure is swallowed so the automatic close can continue. Nothing is saved unless the
    /// editor is in an edit state. Editing is stopped with edits saved (true) only for this
    /// project's workspace. The mxd comparison is exact and case-sensitive.
    /// </summary>
    private void SaveProject()
    {
      try
      {
        ApplicationContext appContext = new ApplicationContext(ConfigurationManager.Application);
        FogEditorContext editorContext = new FogEditorContext(appContext.Editor);

        if (!editorContext.IsInEditState) return;

        //save only editing workspace
        if (Structure != null && appContext.IsWorkspaceInEditState(Structure.Workspace))
          appContext.StopEditing(Structure.Workspace, true);

        //initiate arcmap save only when we are closing current mxd
        if (MxdFilePath == ConfigurationManager.CurrentMxdFile)
        {
          // Returns early when the save command is not found on a menu or toolbar.
          ICommandItem command = appContext.GetCommandItem(ARCMAP_SAVE_COMMAND_GUID, (int)FogApplicationCommandPlacement.MenuOrToolbar);
          if (command != null) command.Execute();
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Errors are shown to the user instead of thrown, so CloseProject still tears the project
    /// down.
    /// </summary>
    private void SaveProjectWithUi()
    {
      ApplicationContext appContext = new ApplicationContext(ConfigurationManager.Application);
      try
      {
        FogEditorContext editorContext = new FogEditorContext(appContext.Editor);
        if (!editorContext.IsInEditState) return;

        editorContext.SaveWithUi(appContext.ApplicationWnd);
      }
      catch (Exception e)
      {
        appContext.ShowErrorMessage(e.ToString());
        return;
      }
    }

    /// <summary>
    /// The project is closed with automatic save before anything is deleted. If the geodatabase
    /// directory exists but cannot be deleted, the project directory is left in place. IO, security
    /// and warning failures all become warnings that name the mxd path. The workspace is released
    /// in finally whatever the outcome.
    /// </summary>
    public void DeleteProject()
    {
      IWorkspace ws = null;
      try
      {
        CloseProjectAutoSave();

        var modelDatabasePath = CalveNiaFileStructureHelper.GetModelDatabasePath(this);
        if (Directory.Exists(modelDatabasePath))
        {
          ws = GdbUtils.OpenWorkspaceFromFile(modelDatabasePath, WorkspaceType.Personal);
          if (ws != null && ((IDataset) ws).CanDelete())
          {
            GdbUtils.DeleteWorkspace(ws);
          }
          else
          {
            throw new CalveNiaManagementWarningException(Common.Properties.Resources.CAN_T_DELETE_PROJECT_GEODATABASE);
          }
        }

        DeleteProjectDirectory();
      }
      catch (IOException e)
      {
        throw new CalveNiaManagementWarningException(
          Common.Properties.Resources.PROJECT_CANT_DELETE + string.Format(" '{0}'", MxdFilePath) + Environment.NewLine + e.Message);
      }
      catch (SecurityException e)
      {
        throw new CalveNiaManagementWarningException(
          Common.Properties.Resources.PROJECT_CANT_DELETE + string.Format(" '{0}'", MxdFilePath) + Environment.NewLine + e.Message);
      }
      catch (CalveNiaManagementWarningException e)
      {
        throw new CalveNiaManagementWarningException(
          Common.Properties.Resources.PROJECT_CANT_DELETE + string.Format(" '{0}'", MxdFilePath) + Environment.NewLine + e.Message);
      }
      catch (CalveNiaManagementException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new CalveNiaManagementException(
          Common.Properties.Resources.PROJECT_CANT_DELETE + string.Format(" '{0}'", MxdFilePath), e);
      }
      finally
      {
        CommonUtils.ReleaseComObject(ws);
        GC.Collect();
      }
    }

    /// <summary>
    /// The fallback runs only when the directory is gone or holds no top-level files. It releases
    /// the catalog object's cached objects, refreshes it and deletes the location as a dataset.
    /// Each point where it gives up rethrows the original exception.
    /// </summary>
    private void DeleteProjectDirectory()
    {
      try
      {
        FileSystemContext.Default.DeleteDirectoryUnsafe(ProjectPath, true);
      }
      catch (Exception)
      {
        //check if maybe there are files in project directory
        if (Directory.Exists(ProjectPath) && Directory.GetFiles(ProjectPath).Length > 0) throw; //if there are files, throw initial exception
        //there are no files in directory, maybe directory has been deleted and ArcMap has lock on gdb workspace
        //we will try to delete directory using GpUtilities
        IGPUtilities2 gpUtilities = new GPUtilitiesClass();

        IGxObject gxObj = gpUtilities.GetGxObjectFromLocation(ProjectPath) as IGxObject;
        if(gxObj == null) throw;
        ((IGxCachedObjects) gxObj).ReleaseCachedObjects(); gxObj.Refresh();

        IGxObjectEdit gxObjEdit = (IGxObjectEdit) gxObj;
        if (!gxObjEdit.CanDelete()) throw;

        IDataset pathDataset = gpUtilities.OpenDatasetFromLocation(ProjectPath);
        if(pathDataset == null) throw;
        pathDataset.Delete();
      }
    }

    /// <summary>
    /// Null before LoadProject and after any close.
    /// </summary>
    public IFogStructure Structure { get { return m_structure; } }

    /// <summary>
    /// Projects are identified by mxd path, ignoring case, so "C:\P\a.mxd" equals "c:\p\A.MXD". Two
    /// projects whose Init found no mxd both have empty paths and compare equal.
    /// </summary>
    public bool Equals(ICalveNia project)
    {
      return project != null && String.Compare(project.MxdFilePath, MxdFilePath, StringComparison.OrdinalIgnoreCase) == 0;
    }

    public override string ToString()
    {
      return Metadata.Description;
    }

    /// <summary>
    /// This is the only place IsTooOld is set.
    /// </summary>
    public void CheckIfProjectIsTooOld() 
    {
      IsTooOld = IsProjectIncompatibleWithApplication();
    }

    private bool IsProjectIncompatibleWithApplication()
    {
      if (!ConfigurationManager.Extension.FogApplication.Version.IsStrictProjectVersionValidation) return false;
      Version projectVersion = !string.IsNullOrEmpty(Metadata.ProjectVersion) ? new Version(Metadata.ProjectVersion) : null;
      Version applicationVersion = new Version(ConfigurationManager.FogApplicationVersion);

      return projectVersion == null || (projectVersion.Major != applicationVersion.Major || 
        projectVersion.Minor != applicationVersion.Minor ||
        projectVersion.Build != applicationVersion.Build ||
        projectVersion.Revision < applicationVersion.Revision);
    }

    private void LoadMetaData(string projectPath)
    {
      try
      {
        Metadata = new CalveNiaMetadata(projectPath, ConfigurationManager);
      }
      catch (Exception exception)
      {
        new FOGException(string.Format(Common.Properties.Resources.METADATA_CANT_LOAD, MxdFilePath), exception, true);
      }
    }

    /// <summary>
    /// A fresh cutter from the subclass is used for each call.
    /// </summary>
    public void CutTo(ICalveNia other, CutProjectOptions options)
    {
      CalveNiaContentCutter cutter = CreateProjectCutter();
      cutter.CutTo(other, options);
    }

    /// <summary>
    /// Returns None before loading or when no condition was set; otherwise returns the condition's
    /// result.
    /// </summary>
    public virtual DemoModeUsage GetDemoModeUsage()
    {
      if (m_demoModeCondition == null) return DemoModeUsage.None;
      return m_demoModeCondition.Check();
    }

    /// <summary>
    /// Hook with no default behavior; subclasses override it.
    /// </summary>
    public virtual void OnBeforeAssignedAsCurrent()
    {
    }
    #endregion

    /// <summary>
    /// Any element with more than MAX_ROWS_PER_ELEMENT rows is a Violation, so 100 rows is allowed
    /// and 101 is not. Any exception, such as a null Structure after close, yields None.
    /// </summary>
    private class DemoModeCondition : IDemoModeCondition
    {
      private const int MAX_ROWS_PER_ELEMENT = 100;

      public IFogStructure Structure { get; set; }

      public DemoModeUsage Check()
      {
        try
        {
          return Structure.Elements.Any(element => element.RowCount > MAX_ROWS_PER_ELEMENT) ? DemoModeUsage.Violation : DemoModeUsage.Allowed;
        }
        catch
        {
          return DemoModeUsage.None;
        }
      }
    }
  }
}
