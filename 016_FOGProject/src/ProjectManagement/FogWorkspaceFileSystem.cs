using System;
using System.Collections.Generic;
using System.IO;

using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;


namespace FOG.Project.ProjectManagement
{
  /// <summary>
  /// File system manager.
  /// </summary>
  public class FogWorkspaceFileSystem: IFOGFileSystem
  {
    /// <summary>
    /// Every folder this instance creates is recorded here in creation order, so
    /// UndoDirectoryCreation can delete them deepest-first; AcceptDirectoryCreation empties it
    /// without deleting anything.
    /// </summary>
    private readonly List<string> m_createdFolders = new List<string>();

    public FogWorkspaceFileSystem(IFogConfigurationManager configurationManager)
    {
      ConfigurationManager = configurationManager;
    }

    #region IFOGFileSystem Members

    /// <summary>
    /// Configuration manager.
    /// </summary>
    public IFogConfigurationManager ConfigurationManager { get; private set; }
    private IFogInvariantRepositoryDescription RepositoryDescription
    {
      get { return ConfigurationManager.RepositoryDescription; }
    }

    /// <summary>
    /// Creates a city directory with all its subfolders on the file system at the given location.
    /// A city directory contains a model catalogue folder, a site catalogue folder, a computation
    /// catalogue folder and a time series catalogue folder.
    /// </summary>
    /// <param name="rootDirectoryFullPath">The location where the city directory will be created on the file system
    /// (full path).</param>
    /// <param name="newDirectoryName">The name of the city directory.</param>
    /// <returns>The full path of the city directory folder.</returns>
    public string CreateCityDirectory(string rootDirectoryFullPath, string newDirectoryName)
    {
      string cityDirFullPath = Path.Combine(rootDirectoryFullPath, newDirectoryName);
      // The city folder is created before its four catalogue folders because they are combined
      // under its path; if any step throws, the folders made so far stay recorded and can be
      // removed with UndoDirectoryCreation.
      CreateDirectoryIfNecessary(cityDirFullPath);

      // create the structure for repositories:
      string simDir = Path.Combine(cityDirFullPath, RepositoryDescription.ModelCatalogueFolderName);
      CreateDirectoryIfNecessary(simDir);

      // create the structure for sites
      string siteDir = Path.Combine(cityDirFullPath, RepositoryDescription.SiteCatalogueFolderName);
      CreateDirectoryIfNecessary(siteDir);

      // create the structure for Computations
      string compsDir = Path.Combine(cityDirFullPath, RepositoryDescription.ComputationCatalogueFolderName);
      CreateDirectoryIfNecessary(compsDir);

      // create the structure for Time series
      string tsDir = Path.Combine(cityDirFullPath, RepositoryDescription.TimeSeriesCatalogueFolderName);
      CreateDirectoryIfNecessary(tsDir);

      return cityDirFullPath;
    }

    /// <summary>
    /// For internal use.
    /// </summary>
    /// <param name="path"></param>
    /// <exception cref="System.Exception">When the directory cannot be created.</exception>
    private void CreateDirectoryIfNecessary(string path)
    {
      try
      {
        // The callback adds only the folders actually created by this call, so a folder that
        // already existed is never queued for undo.
        FileSystemContext.Default.CreateDirectoryIfNecessary(path, OnSubdirectoryCreated);
      }
      catch (Exception ex)
      {
        // Any failure is rethrown as a plain Exception that names the path and keeps the original
        // as the inner exception, so callers see which folder failed.
        throw new Exception(String.Format(Resources.UNABLE_TO_CREATE_FOLDER, path), ex);
      }
    }

    /// <summary>
    /// Called when a directory has been successfuly created on the file system.
    /// </summary>
    /// <param name="directoryFullPath">The full path of the directory created (created on the file system).</param>
    private void OnSubdirectoryCreated(string directoryFullPath)
    {
      m_createdFolders.Add(directoryFullPath);
    }

    /// <summary>
    /// Creates a model catalogue directory on the file system.
    /// </summary>
    /// <param name="rootDir">The parent directory.</param>
    /// <param name="newFolderName">Name of the model catalogue.</param>
    /// <returns>The model catalogue directory once it has been successfuly created on the file system.
    /// </returns>
    public DirectoryInfo CreateModelCatalogueFolder(DirectoryInfo rootDir, string newFolderName)
    {
      // GetSubFolders returns null, never an empty array, when the catalogue folder is missing, so
      // subs[0] then throws a NullReferenceException instead of creating the folder somewhere
      // else.
      DirectoryInfo[] subs = GetSubFolders(rootDir, RepositoryDescription.ModelCatalogueFolderName);
      string simCataloguePath = Path.Combine(subs[0].FullName,
                                             newFolderName);

      CreateDirectoryIfNecessary(simCataloguePath);

      return new DirectoryInfo(simCataloguePath);
    }

    /// <summary>
    /// Creates a site catalogue directory on the file system.
    /// </summary>
    /// <param name="rootDir">The parent directory.</param>
    /// <param name="newFolderName">Name of the site catalogue.</param>
    /// <returns>The site catalogue directory once it has been successfuly created on the file system.
    /// </returns>
    public DirectoryInfo CreateSiteCatalogueFolder(DirectoryInfo rootDir, string newFolderName)
    {
      // Same rule as for model catalogues: the city folder must already contain the site catalogue
      // folder, or indexing subs throws.
      DirectoryInfo[] subs = GetSubFolders(rootDir, RepositoryDescription.SiteCatalogueFolderName);
      string siteCataloguePath = Path.Combine(subs[0].FullName,
                                             newFolderName);

      CreateDirectoryIfNecessary(siteCataloguePath);

      return new DirectoryInfo(siteCataloguePath);
    }

    /// <summary>
    /// Creates a new model database directory on the file system (this can be used as a model's database folder).
    /// </summary>
    /// <param name="rootLocation">The location of the parent directory.</param>
    /// <returns>The model database directory once it has been successfuly created on the file system.</returns>
    public DirectoryInfo CreateNewModelDatabaseDirectory(string rootLocation)
    {
      string gdbFolderPath = Path.Combine(rootLocation, RepositoryDescription.GdbModelFolderName);
      CreateDirectoryIfNecessary(gdbFolderPath);
      return new DirectoryInfo(gdbFolderPath);
    }

    /// <summary>
    /// Constructs the full model path from the given workspace location and starting from the full path
    /// of the root directory containing the city catalogues.
    /// </summary>
    /// <param name="rootLocation">The location of the root directory containing the city catalogues.</param>
    /// <param name="workspaceLocation">The object describing the city catalogue, model catalogue and model name.</param>
    /// <returns>The full model path.</returns>
    public string ConstructProjectPath(string rootLocation, ICalveNiaWorkspaceLocation workspaceLocation)
    {
      // Only workspaceLocation is checked; a null rootLocation or null parts make Path.Combine
      // throw ArgumentNullException instead.
      if (workspaceLocation == null)
      {
        throw new ArgumentNullException("workspaceLocation");
      }
      // The result is root\city\<model catalogue folder>\model catalogue\model name; for example
      // root C:\W with city Paris gives C:\W\Paris\<model catalogue folder>\...\<model name>.
      string cityCatalogueFolder = Path.Combine(rootLocation, workspaceLocation.CityCatalogue);
      string simCatalogueFolder = Path.Combine(cityCatalogueFolder, RepositoryDescription.ModelCatalogueFolderName);
      string modelCatalogueFolder = Path.Combine(simCatalogueFolder, workspaceLocation.ModelCatalogue);
      return Path.Combine (modelCatalogueFolder, workspaceLocation.ModelName);
    }

    /// <summary>
    /// Creates a site folder.
    /// </summary>
    /// <param name="newFolderName">The new folder name.</param>
    /// <param name="createUrbanSiteGdb">If true the function will attempt to create an urban gdb.</param>
    /// <returns>Returns the urban folder of the created or already existing site folder</returns>
    public DirectoryInfo CreateSiteFolder(string newFolderName, bool createUrbanSiteGdb)
    {
      // newFolderName is treated as a full path: its parent must already exist, because
      // CreateSubFolder returns null for a missing root.
      DirectoryInfo siteFolder = new DirectoryInfo(newFolderName);
      if (!siteFolder.Exists)
      {
        DirectoryInfo parent = siteFolder.Parent; 
        siteFolder = CreateSubFolder(parent, siteFolder.Name);
        if(siteFolder == null || !siteFolder.Exists)
        {
          return null;
        }
      }
      // The optional, raster and urban folders are created in turn and the method stops at the
      // first null; folders already created stay recorded for undo.
      DirectoryInfo opt = CreateSubFolder(siteFolder, RepositoryDescription.DefaultOptionalFolderName);
      if(opt == null)
      {
        return null;
      }
      DirectoryInfo rasters = CreateSubFolder(siteFolder, RepositoryDescription.DefaultRasterFolderName);
      if(rasters == null)
      {
        return null;
      }
      DirectoryInfo urban = CreateSubFolder(siteFolder, RepositoryDescription.DefaultUrbanFolderName);
      if (urban == null)
      {
        return null;
      }
      // The gdb folder goes inside the urban folder, and the method returns the urban folder
      // rather than the site folder.
      if (createUrbanSiteGdb)
      {
        DirectoryInfo gdbSite = CreateSubFolder(urban, RepositoryDescription.GdbSiteFolderName);
        if (gdbSite == null)
        {
          return null;
        }
      }
      return urban;
    }

    /// <summary>
    /// Creates a computation catalogue directory on the file system.
    /// </summary>
    /// <param name="rootDir">The parent directory.</param>
    /// <param name="newFolderName">Name of the computation catalogue.</param>
    /// <returns>The computation catalogue directory once it has been successfuly created on the file system.
    /// </returns>
    public DirectoryInfo CreateComputationCatalogueFolder(DirectoryInfo rootDir, string newFolderName)
    {
      // The computation catalogue folder must already exist under rootDir; when it is absent,
      // GetSubFolders yields null and subs[0] throws.
      DirectoryInfo[] subs = GetSubFolders(rootDir, RepositoryDescription.ComputationCatalogueFolderName);
      string compoCataloguePath = Path.Combine(subs[0].FullName,
                                             newFolderName);

      CreateDirectoryIfNecessary(compoCataloguePath);

      return new DirectoryInfo(compoCataloguePath);
    }

    /// <summary>
    /// Create a sub folder in the specified root directory with the <paramref name="newFolderName" /> name.
    /// </summary>
    /// <param name="rootDir">The parent directory where the new folder will be created.</param>
    /// <param name="newFolderName">Name of the new folder.</param>
    /// <returns>The newly created <see cref="DirectoryInfo" /> object representing the new folder on success.
    /// null otherwise.</returns>
    public DirectoryInfo CreateSubFolder(DirectoryInfo rootDir, string newFolderName)
    {
      try
      {
        // These early returns yield null whatever the cause, so a missing root, a missing parent
        // or an empty name all look the same to the caller.
        if (rootDir == null)
        {
          new FOGException(Resources.CREATE_SUBFOLDER_ERROR_ROOT_NOT_SPECIFIED);
          return null;
        }
        if (!rootDir.Exists)
        {
          new FOGException(Resources.CREATE_SUBFOLDER_ERROR_ROOT_NOT_EXIST);
          return null;
        }
        if (string.IsNullOrEmpty(newFolderName))
        {
          new FOGException(Resources.CREATE_SUBFOLDER_ERROR_NEW_FOLDER_NAME_NOT_SPECIFIED);
          return null;
        }
        DirectoryInfo newsubfolder = new DirectoryInfo(Path.Combine(rootDir.FullName, newFolderName));
        // An existing folder is returned as is and is not recorded, so undo never deletes folders
        // this instance did not create.
        if (newsubfolder.Exists)
        {
          return newsubfolder;
        }
        newsubfolder = rootDir.CreateSubdirectory(newFolderName);
        m_createdFolders.Add(newsubfolder.FullName);
        return newsubfolder;
      }
      catch (Exception ex)
      {
        // Only failures from the creation step can reach this handler, so rootDir is never null
        // here.
        throw new IOException (String.Format(Resources.UNABLE_TO_CREATE_FOLDER,
                                               Path.Combine(rootDir.FullName, newFolderName)), ex);
      }
    }

    /// <summary>
    /// Create a folder with the given full path.
    /// </summary>
    /// <param name="fullNewFolderName">The full new folder path (including the folder name).</param>
    /// <returns>The created folder or <c>null</c> on failure.</returns>
    public DirectoryInfo CreateFolder(string fullNewFolderName)
    {
      // A null path skips every step and gives null, the same result as a failed creation.
      if (fullNewFolderName != null)
      {
        DirectoryInfo newFolderInfo;
        try
        {
          newFolderInfo = new DirectoryInfo(fullNewFolderName);
        }
        catch (Exception ex)
        {
          new FOGException (string.Format(Resources.UNABLE_TO_CREATE_FOLDER, fullNewFolderName),
                                    ex, true);
          return null;
        }
        if (newFolderInfo.Exists)
        {
          return newFolderInfo;
        }
        try
        {
          newFolderInfo.Create();
        }
        catch (Exception ex)
        {
          new FOGException(String.Format(Resources.UNABLE_TO_CREATE_FOLDER,
                                          fullNewFolderName), ex, true);
          return null;
        }
        // A fresh DirectoryInfo is made so that Exists reflects the disk after Create, rather than
        // the state cached before it.
        newFolderInfo = new DirectoryInfo(fullNewFolderName);
        if (newFolderInfo == null || !newFolderInfo.Exists)
        {
          new FOGException(string.Format(Resources.UNABLE_TO_CREATE_FOLDER, fullNewFolderName),
                                    null, true);
          return null;
        }
        m_createdFolders.Add(newFolderInfo.FullName);
        return newFolderInfo;
      }
      new FOGException(String.Format(Resources.UNABLE_TO_CREATE_FOLDER,
                                      fullNewFolderName));
      return null;
    }

    /// <summary>
    /// Gets the city directory associated with an mxd full path.
    /// In our convention, the city directory is located three levels up from the directory
    /// containing the mxd file.
    /// </summary>
    /// <param name="fullMxdPath">The full mxd path.</param>
    /// <returns>The city directory.</returns>
    public DirectoryInfo GetCityFolderFromFullPath(string fullMxdPath)
    {
      // Assumes the layout city\model catalogue folder\model catalogue\model\file.mxd; a path with
      // fewer levels makes one of the Parent calls null and throws.
      FileInfo fileInfo = new FileInfo(fullMxdPath);
      return fileInfo.Directory.Parent.Parent.Parent;
    }

    /// <summary>
    /// Gets the model catalogue associated with the mxd full path.
    /// </summary>
    /// <param name="fullMxdPath">The full mxd path.</param>
    /// <returns>The catalogue associated with the specified mxd.</returns>
    public DirectoryInfo GetModelCatalogueFolderFromFullPath(string fullMxdPath)
    {
      // Directory is the model folder, so its parent is the model catalogue; for
      // C:\W\Paris\M\Cat\Model\Model.mxd this gives Cat.
      FileInfo fileInfo = new FileInfo(fullMxdPath);
      return fileInfo.Directory.Parent;
    }

    /// <summary>
    /// Gets the computation catalogue from the given full path.
    /// </summary>
    /// <param name="fullPath">The full path.</param>
    /// <returns>The computation catalogue that is related to the specified path. null when not available.</returns>
    public DirectoryInfo GetComputationCatalogueFolderFromFullPath(string fullPath)
    {
      if (string.IsNullOrEmpty(fullPath))
      {
        return null;
      }
      // Two levels up from a computation folder is the computation catalogue folder; a path too
      // close to the drive root makes Parent null and throws.
      DirectoryInfo computationFolderInfo = new DirectoryInfo(fullPath);
      return computationFolderInfo.Parent.Parent;
    }

    /// <summary>
    /// Get the computation sub catalogue from the given full path.
    /// </summary>
    /// <param name="fullPath">The full path.</param>
    /// <returns>The computation sub catalogue directory info. null when not available.</returns>
    public DirectoryInfo GetComputationSubCatalogueFolderFromFullPath(string fullPath)
    {
      if (string.IsNullOrEmpty(fullPath))
      {
        return null;
      }
      DirectoryInfo computationFolderInfo = new DirectoryInfo(fullPath);
      return computationFolderInfo.Parent;
    }

    /// <summary>
    /// Gets the site catalogue from the given full path.
    /// </summary>
    /// <param name="fullPath">The full path.</param>
    /// <returns>The site catalogue that is related to the specified path. null when not available.</returns>
    public DirectoryInfo GetSiteCatalogueFolderFromFullPath(string fullPath)
    {
      if (string.IsNullOrEmpty(fullPath))
      {
        return null;
      }
      // Two levels up from a site folder gives the site catalogue folder, in the same way as for
      // computations.
      DirectoryInfo siteCatalogueFolderInfo = new DirectoryInfo(fullPath);
      return siteCatalogueFolderInfo.Parent.Parent;
    }

    /// <summary>
    /// Get the site sub catalogue from the given full path.
    /// </summary>
    /// <param name="fullPath">The full path.</param>
    /// <returns>The site sub catalogue directory info. null when not available.</returns>
    public DirectoryInfo GetSiteSubCatalogueFolderFromFullPath(string fullPath)
    {
      if (string.IsNullOrEmpty(fullPath))
      {
        return null;
      }
      DirectoryInfo siteFolderInfo = new DirectoryInfo(fullPath);
      return siteFolderInfo.Parent;
    }

    /// <summary>
    /// Gets the site from the given site full path.
    /// </summary>
    /// <param name="fullPath">The full path.</param>
    /// <returns>The site that is related to the specified site path. null when not available.</returns>
    public DirectoryInfo GetSiteFolderFromFullPath(string fullPath)
    {
      if (!string.IsNullOrEmpty(fullPath))
      {
        return new DirectoryInfo(fullPath);
      }
      return null;
    }

    /// <summary>
    /// Get the computation from the given path.
    /// </summary>
    /// <param name="fullPath">The full path.</param>
    /// <returns>The folder as a DirectoryInfo. null when not available.</returns>
    public DirectoryInfo GetComputationFolderFromFullPath(string fullPath)
    {
      if (!string.IsNullOrEmpty(fullPath))
      {
        return new DirectoryInfo(fullPath);
      }
      return null;
    }

    /// <summary>
    /// Gets the list of all city folders.
    /// </summary>
    /// <param name="rootPath">The root path where all cities should be located.</param>
    /// <returns>An array of <see cref="DirectoryInfo"/> containing the folders of *ALL* the cities
    /// or <c>null</c> if there is no city found.</returns>
    public DirectoryInfo[] GetAllCityFolders(string rootPath)
    {
      DirectoryInfo root;
      DirectoryInfo[] rootSubFolders;
      try
      {
        root = new DirectoryInfo(rootPath);
        // An unreadable or missing root gives null, the same result as a root that holds no city.
        rootSubFolders = root.GetDirectories();
      }
      catch (Exception)
      {
        return null;
      }

      List<DirectoryInfo> cityCatDirs = new List<DirectoryInfo>();
      for (int i = 0; i < rootSubFolders.Length; i++)
      {
        // A folder counts as a city only if it holds the model, site and computation catalogue
        // folders; the time-series folder is not required.
        if (null != GetSubFolders(rootSubFolders[i], RepositoryDescription.ModelCatalogueFolderName) &&
          null != GetSubFolders(rootSubFolders[i], RepositoryDescription.SiteCatalogueFolderName) &&
          null != GetSubFolders(rootSubFolders[i], RepositoryDescription.ComputationCatalogueFolderName))
        {
          cityCatDirs.Add(rootSubFolders[i]);
        }
      }
      return cityCatDirs.Count == 0 ? null : cityCatDirs.ToArray();
    }

    /// <summary>
    /// Gets the all model catalogue folders which are contained in a city folder.
    /// </summary>
    /// <param name="cityDir">The city folder.</param>
    /// <returns>An array of <see cref="DirectoryInfo"/> containing all the model catalogue
    /// folders or <c>null</c> if nothing is found.</returns>
    /// <remarks>This function works for a city folder but <c>will not work</c> for a model catalogue folder.
    /// To search for model folders using a catalogue folder as root use the method
    /// <see cref="GetSubFolders(DirectoryInfo, string)"/>.
    /// </remarks>
    public DirectoryInfo[] GetAllModelCatalogueFolders(DirectoryInfo cityDir)
    {
      DirectoryInfo[] catalogueDirs = GetSubFolders(cityDir, RepositoryDescription.ModelCatalogueFolderName);

      if (null != catalogueDirs && catalogueDirs.Length > 0)
      {
        // An empty pattern lists every subfolder of the first matching catalogue folder.
        return GetSubFolders(catalogueDirs[0], string.Empty);
      }
      return null;
    }

    /// <summary>
    /// Gets the all Site catalogue folders.
    /// </summary>
    /// <param name="cityDir">The city folder.</param>
    /// <returns>An array of <see cref="DirectoryInfo"/> containing all the Site catalogue
    /// folders or <c>null</c> if nothing is found.</returns>
    ///<remarks>This function works for a city folder but <c>will not work</c> for a Site catalogue folder.
    /// To search for Site folders using a catalogue folder as root use the method
    /// <see cref="GetSubFolders(DirectoryInfo, string)"/>.
    /// </remarks>
    public DirectoryInfo[] GetAllSiteCatalogueFolders(DirectoryInfo cityDir)
    {
      DirectoryInfo[] catalogueDirs = GetSubFolders(cityDir, RepositoryDescription.SiteCatalogueFolderName);
      if (null != catalogueDirs && catalogueDirs.Length > 0)
      {
        return GetSubFolders(catalogueDirs[0], string.Empty);
      }
      return null;
    }

    /// <summary>
    /// Gets all the computation catalogues from a given city folder.
    /// </summary>
    /// <param name="cityDir">The city folder to seek from.</param>
    /// <returns>An array of directories representing all computation catalogues.</returns>
    public DirectoryInfo[] GetAllComputationCatalogueFolders(DirectoryInfo cityDir)
    {
      DirectoryInfo[] catalogueDirs = GetSubFolders(cityDir, RepositoryDescription.ComputationCatalogueFolderName);
      if (null != catalogueDirs && catalogueDirs.Length > 0)
      {
        return GetSubFolders(catalogueDirs[0], string.Empty);
      }
      return null;
    }

    /// <summary>
    /// Return a list of folders from the specified root directory and having the name following the specified pattern.
    /// </summary>
    /// <param name="rootDir">The parent <see cref="DirectoryInfo" /> where to search.</param>
    /// <param name="searchPattern">The search pattern.</param>
    /// <returns>All the subfolders found.</returns>
    public DirectoryInfo[] GetSubFolders(DirectoryInfo rootDir, string searchPattern)
    {
      DirectoryInfo[] subFolders = null;
      try
      {
        if (null != rootDir)
        {
          if (string.IsNullOrEmpty(searchPattern))
          {
            subFolders = rootDir.GetDirectories();
          }
          else
          {
            subFolders = rootDir.GetDirectories(searchPattern);
          }
        }
      }
      catch (Exception)
      {
        return null;
      }
      // An empty result is turned into null, so callers test for null only and never check Length.
      return (null == subFolders || subFolders.Length == 0) ? null : subFolders;
    }

    /// <summary>
    /// Verify if the specified directory has a consistent project subdirectory structure.
    /// </summary>
    /// <param name="rootFolder">The parent <see cref="DirectoryInfo" /> where to search.</param>
    /// <returns><c>True</c> if the project structure seems correct. <c>False</c> otherwise.</returns>
    public bool IsProjectDirectoryStructureConsistent(DirectoryInfo rootFolder)
    {
      DirectoryInfo[] gdbDirInfos = null;
      // search if there is a gdb folder.
      try
      {
        // A missing folder or an unset gdb folder name leaves gdbDirInfos null, and the method
        // returns false.
        if (rootFolder != null && rootFolder.Exists &&
            null != RepositoryDescription.GdbModelFolderName)
        {
          gdbDirInfos = rootFolder.GetDirectories(RepositoryDescription.GdbModelFolderName);
        }
      }
      catch (Exception)
      {
        return false;
      }

      // we found something to check
      if (null != gdbDirInfos && gdbDirInfos.Length > 0)
      {
        try
        {
          // search if there is a mxd file for this gdb folder and if there is a metadata file (metadata.xml)
          FileInfo mxdFileInfo = new FileInfo(Path.Combine(rootFolder.FullName, rootFolder.Name + ".mxd"));
          FileInfo metadataFileInfo = new FileInfo(Path.Combine(rootFolder.FullName,
                                                                RepositoryDescription.MetadataXmlFileName));
          return mxdFileInfo.Exists && metadataFileInfo.Exists;
        }
        catch (Exception)
        {
        }
      }
      return false;
    }

    /// <summary>
    /// Verify if the directory of the specified mxd file has a consistent project subdirectory structure.
    /// </summary>
    /// <param name="mxdFilePath">The full path of the mxd file.</param>
    /// <returns><c>True</c> if the project structure seems correct. <c>False</c> otherwise.</returns>
    public bool IsProjectDirectoryStructureConsistent(string mxdFilePath)
    {
      try
      {
        FileInfo fileInfo = new FileInfo(mxdFilePath);
        if (fileInfo.Exists)
        {
          DirectoryInfo rootFolder = fileInfo.Directory;
          // search if there is a gdb folder.
          if (null != rootFolder && RepositoryDescription.GdbModelFolderName != null &&
              rootFolder.GetDirectories(RepositoryDescription.GdbModelFolderName).Length > 0)
          {
            // search if there is a metadata file
            return FileSystemContext.Default.FileExists(Path.Combine(rootFolder.FullName,
                                                                     RepositoryDescription.MetadataXmlFileName));
          }
        }

        return false;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Verify if the specified Site directory has a consistent project subdirectory structure.
    /// </summary>
    /// <param name="rootFolder">The parent <see cref="DirectoryInfo" /> where to search.</param>
    /// <returns><c>True</c> if the project structure seems correct. <c>False</c> otherwise.</returns>
    public bool IsSiteFolderConsistent(DirectoryInfo rootFolder)
    {
      try
      {
        // search if there is optional folder.
        if (null == rootFolder || !rootFolder.Exists)
        {
          return false;
        }
        // The site check requires only the optional and raster folders; the urban folder is not
        // checked.
        DirectoryInfo[] gdbDirInfosOpt = rootFolder.GetDirectories(RepositoryDescription.DefaultOptionalFolderName);
        DirectoryInfo[] gdbDirInfosRaster = rootFolder.GetDirectories(RepositoryDescription.DefaultRasterFolderName);

        if ((gdbDirInfosOpt.Length == 0) || gdbDirInfosRaster.Length == 0)
        {
          return false;
        }

        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Verify if the specified computation directory has a consistent project subdirectory structure.
    /// </summary>
    /// <param name="rootFolder">The parent <see cref="DirectoryInfo" /> where to search.</param>
    /// <returns><c>True</c> if the project structure seems correct. <c>False</c> otherwise.</returns>
    public bool IsComputationFolderConsistent(DirectoryInfo rootFolder)
    {
      if (null == rootFolder || !rootFolder.Exists)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Undoes the last directory creations that occured and that were not committed.
    /// </summary>
    public void UndoDirectoryCreation()
    {
      // Folders are deleted in reverse creation order, so children are removed before their
      // parents; the list is cleared even after partial deletion only if no delete throws.
      for (int i = m_createdFolders.Count - 1; i >= 0; i--)
      {
        FileSystemContext.Default.DeleteDirectory(m_createdFolders[i], true);
      }
      m_createdFolders.Clear();
    }

    /// <summary>
    /// Accepts the directory creation in file service.
    /// </summary>
    public void AcceptDirectoryCreation()
    {
      m_createdFolders.Clear();
    }
    #endregion
  }
}
