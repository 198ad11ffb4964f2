using FOG.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using IO = System.IO;

namespace FOG.Project
{
    internal sealed class FOGFileSystem : IFOGFileSystem
    {
        #region constructor
        public FOGFileSystem(IFogConfigurationManager configurationManager)
        {
            this.ConfigurationManager = configurationManager;
        }
        #endregion constructor

        #region methods
        #region public methods
        #region rootdir
        public IFogConfigurationManager ConfigurationManager { get; private set; }
        #endregion rootdir

        #region folders management
        /// <summary>
        /// Creates a new city root folder with its sub models, sites, computations and time series folders
        /// </summary>
        /// <param name="rootDir">the parent folder of the new city folder</param>
        /// <param name="newFolderName">name of the new city folder to create</param>
        /// <returns></returns>
        public IO.DirectoryInfo CreateCityFolder(IO.DirectoryInfo rootDir, string newFolderName)
        {
            try
            {
                IO.DirectoryInfo cityDir = null;
                IO.DirectoryInfo modelDir = null;
                IO.DirectoryInfo siteDir = null;
                IO.DirectoryInfo computeDir = null;
                IO.DirectoryInfo timeSeriesDir = null;

                // The city folder must exist before the catalogue subfolders, because
                // CreateSubFolder returns null when its parent does not exist.
                cityDir = new IO.DirectoryInfo(IO.Path.Combine(rootDir.FullName, newFolderName));
                if (!cityDir.Exists)
                {
                    // If a later step returns null, the folders already created stay on disk and
                    // stay recorded. UndoDirectoryCreation can remove them.
                    cityDir = CreateSubFolder(rootDir, newFolderName);
                    if (cityDir == null)
                        return null;
                }

                //model
                modelDir = new IO.DirectoryInfo(IO.Path.Combine(cityDir.FullName, ConfigurationManager.ModelCatalogueFolderName));
                if (!modelDir.Exists)
                {
                    modelDir = CreateSubFolder(cityDir, ConfigurationManager.ModelCatalogueFolderName);
                    if (modelDir == null)
                        return null;
                }

                //site
                siteDir = new IO.DirectoryInfo(IO.Path.Combine(cityDir.FullName, ConfigurationManager.SiteCatalogueFolderName));
                if (!siteDir.Exists)
                {
                    siteDir = CreateSubFolder(cityDir, ConfigurationManager.SiteCatalogueFolderName);
                    if (siteDir == null)
                        return null;
                }

                //computations
                computeDir = new IO.DirectoryInfo(IO.Path.Combine(cityDir.FullName, ConfigurationManager.ComputationCatalogueFolderName));
                if (!computeDir.Exists)
                {
                    computeDir = CreateSubFolder(cityDir, ConfigurationManager.ComputationCatalogueFolderName);
                    if (computeDir == null)
                        return null;
                }

                //time series
                timeSeriesDir = new IO.DirectoryInfo(IO.Path.Combine(cityDir.FullName, ConfigurationManager.TimeSeriesCatalogueFolderName));
                if (!timeSeriesDir.Exists)
                {
                    timeSeriesDir = CreateSubFolder(cityDir, ConfigurationManager.TimeSeriesCatalogueFolderName);
                    if (timeSeriesDir == null)
                        return null;
                }

                return cityDir;
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Creates an external city root folder with its sub models, sites, computations and time series folders
        /// </summary>
        /// <param name="rootDir">the parent folder of the new city folder</param>
        /// <param name="newFolderName">name of the new city folder to create</param>
        /// <returns></returns>
        public IO.DirectoryInfo CreateExternalCityFolder(IO.DirectoryInfo rootDir, string newFolderName)
        {
            try
            {
                IO.DirectoryInfo cityDir = null;
                IO.DirectoryInfo modelDir = null;
                IO.DirectoryInfo siteDir = null;
                IO.DirectoryInfo computeDir = null;
                IO.DirectoryInfo timeSeriesDir = null;

                // Same steps and order as CreateCityFolder.
                cityDir = new IO.DirectoryInfo(IO.Path.Combine(rootDir.FullName, newFolderName));
                if (!cityDir.Exists)
                {
                    cityDir = CreateSubFolder(rootDir, newFolderName);
                    if (cityDir == null)
                        return null;
                }

                //model
                modelDir = new IO.DirectoryInfo(IO.Path.Combine(cityDir.FullName, ConfigurationManager.ModelCatalogueFolderName));
                if (!modelDir.Exists)
                {
                    modelDir = CreateSubFolder(cityDir, ConfigurationManager.ModelCatalogueFolderName);
                    if (modelDir == null)
                        return null;
                }

                //site
                siteDir = new IO.DirectoryInfo(IO.Path.Combine(cityDir.FullName, ConfigurationManager.SiteCatalogueFolderName));
                if (!siteDir.Exists)
                {
                    siteDir = CreateSubFolder(cityDir, ConfigurationManager.SiteCatalogueFolderName);
                    if (siteDir == null)
                        return null;
                }

                //computations
                computeDir = new IO.DirectoryInfo(IO.Path.Combine(cityDir.FullName, ConfigurationManager.ComputationCatalogueFolderName));
                if (!computeDir.Exists)
                {
                    computeDir = CreateSubFolder(cityDir, ConfigurationManager.ComputationCatalogueFolderName);
                    if (computeDir == null)
                        return null;
                }

                //time series
                timeSeriesDir = new IO.DirectoryInfo(IO.Path.Combine(cityDir.FullName, ConfigurationManager.TimeSeriesCatalogueFolderName));
                if (!timeSeriesDir.Exists)
                {
                    timeSeriesDir = CreateSubFolder(cityDir, ConfigurationManager.TimeSeriesCatalogueFolderName);
                    if (timeSeriesDir == null)
                        return null;
                }

                return cityDir;
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Creates a new model folder with the given folder name
        /// </summary>
        /// <param name="rootDir">"catalogue root"/city folder</param>
        /// <param name="newFolderName">subfolder to create in the ModelCatalogue folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo CreateModelCatalogueFolder(IO.DirectoryInfo rootDir, string newFolderName)
        {
            try
            {
                // GetSubFolders returns null when no catalogue folder matches. Indexing it then
                // throws, and the catch turns that into a null result, so the city folder must
                // already contain the catalogue.
                IO.DirectoryInfo[] catalogModelFolders = GetSubFolders(rootDir, ConfigurationManager.ModelCatalogueFolderName);
                // The first match is used as the catalogue folder.
                IO.DirectoryInfo newModelCatalogueDir = new IO.DirectoryInfo(IO.Path.Combine(catalogModelFolders[0].FullName, newFolderName));
                if (!newModelCatalogueDir.Exists)
                    return CreateSubFolder(catalogModelFolders[0], newFolderName);

                return newModelCatalogueDir;
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Creates a new site folder with the given folder name
        /// </summary>
        /// <param name="rootDir">"catalogue root"/city folder</param>
        /// <param name="newFolderName">subfolder to create in the Site folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo CreateSiteCatalogueFolder(IO.DirectoryInfo rootDir, string newFolderName)
        {
            try
            {
                // If the site catalogue is missing, the indexing below throws and the method
                // returns null.
                IO.DirectoryInfo[] catalogSiteFolders = GetSubFolders(rootDir, ConfigurationManager.SiteCatalogueFolderName);
                IO.DirectoryInfo newSiteCatalogueDir = new IO.DirectoryInfo(IO.Path.Combine(catalogSiteFolders[0].FullName, newFolderName));
                if (!newSiteCatalogueDir.Exists)
                    return CreateSubFolder(catalogSiteFolders[0], newFolderName);

                return newSiteCatalogueDir;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Creates a site folder with its optional, raster and urban subfolders.
        /// </summary>
        /// <param name="newFolderName">the full path of the site folder to create, such as a city district.</param>
        /// <param name="createUrbanSiteGdb">create a Gdb in the created site folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo CreateSiteFolder(string newFolderName, bool createUrbanSiteGdb)
        {
            try
            {
                // The argument is a full path, not a name relative to a catalogue.
                IO.DirectoryInfo siteDir = new IO.DirectoryInfo(newFolderName);
                if (!siteDir.Exists)
                {
                    // Only the last level is created. If the parent folder does not exist,
                    // CreateSubFolder returns null and so does this method.
                    IO.DirectoryInfo rootDir = siteDir.Parent;
                    siteDir = CreateSubFolder(rootDir, siteDir.Name);
                    if (siteDir == null || !siteDir.Exists)
                        return null;
                }

                // CreateSubFolder returns an existing folder as it is, so the three subfolders are
                // created only where they are missing.
                IO.DirectoryInfo optionalDir = CreateSubFolder(siteDir, ConfigurationManager.DefaultOptionalFolderName);
                if (optionalDir == null)
                    return null;

                IO.DirectoryInfo rasterDir = CreateSubFolder(siteDir, ConfigurationManager.DefaultRasterFolderName);
                if (rasterDir == null)
                    return null;

                IO.DirectoryInfo urbanDir = CreateSubFolder(siteDir, ConfigurationManager.DefaultUrbanFolderName);
                if (urbanDir == null)
                    return null;

                // The gdb folder is placed inside the urban folder, not directly in the site
                // folder.
                if (createUrbanSiteGdb)
                {
                    IO.DirectoryInfo urbanSiteGdbDir = CreateSubFolder(urbanDir, ConfigurationManager.GdbSiteFolderName);
                    if (urbanSiteGdbDir == null)
                        return null;
                }

                // Returns the urban subfolder, not the site folder itself.
                return urbanDir;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Creates a new computation folder with the given folder name
        /// </summary>
        /// <param name="rootDir">"catalogue root"/city folder</param>
        /// <param name="newFolderName">subfolder to create in the ComputationCatalogue folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo CreateComputationCatalogueFolder(IO.DirectoryInfo rootDir, string newFolderName)
        {
            try
            {
                // If the computation catalogue is missing, the indexing below throws and the
                // method returns null.
                IO.DirectoryInfo[] catalogComputationFolders = GetSubFolders(rootDir, ConfigurationManager.ComputationCatalogueFolderName);
                IO.DirectoryInfo newComputationCatalogueDir = new IO.DirectoryInfo(IO.Path.Combine(catalogComputationFolders[0].FullName, newFolderName));
                if (!newComputationCatalogueDir.Exists)
                    return CreateSubFolder(catalogComputationFolders[0], newFolderName);

                return newComputationCatalogueDir;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Creates a new subfolder from the given root folder
        /// </summary>
        /// <param name="rootDir">the full path of the parent folder where the subolder will be created</param>
        /// <param name="newFolderName">the name of the folder to create</param>
        /// <returns></returns>
        public IO.DirectoryInfo CreateSubFolder(IO.DirectoryInfo rootDir, string newFolderName)
        {
            try
            {
                // Each failed check returns null rather than a DirectoryInfo, and every caller in
                // this class tests for that null.
                if (rootDir != null)
                {
                    if (rootDir.Exists)
                    {
                        if (!string.IsNullOrEmpty(newFolderName))
                        {
                            IO.DirectoryInfo newDir = new IO.DirectoryInfo(IO.Path.Combine(rootDir.FullName, newFolderName));
                            if (newDir.Exists)
                                return newDir;
                            // Only a folder created here is recorded for rollback. An existing
                            // folder returns early at the check above and stays unrecorded.
                            IO.DirectoryInfo createdSub = rootDir.CreateSubdirectory(newFolderName);
                            m_createdFolders.Add(createdSub);
                            return createdSub;
                        }
                        else
                        {
                            new FOGException(Common.Properties.Resources.CREATE_SUBFOLDER_ERROR_NEW_FOLDER_NAME_NOT_SPECIFIED);
                            return null;
                        }
                    }
                    else
                    {
                        new FOGException(Common.Properties.Resources.CREATE_SUBFOLDER_ERROR_ROOT_NOT_EXIST);
                        return null;
                    }

                }
                else
                {
                    new FOGException(Common.Properties.Resources.CREATE_SUBFOLDER_ERROR_ROOT_NOT_SPECIFIED);
                    return null;
                }
            }
            catch (Exception exc)
            {
                new FOGException(string.Format(Common.Properties.Resources.UNABLE_TO_CREATE_FOLDER,
                    IO.Path.Combine(rootDir.FullName, newFolderName)), exc, true);
                return null;
            }
        }

        /// <summary>
        /// Creates a new subfolder from the given root folder if it doesn't exists
        /// </summary>
        /// <param name="fullNewFolderName">the name of the folder to create</param>
        /// <returns></returns>
        public IO.DirectoryInfo CreateFolder(string fullNewFolderName)
        {
            IO.DirectoryInfo dir = null;
            // A null path leaves dir null, so the method returns null.
            if (fullNewFolderName != null)
            {
                try
                {
                    dir = new IO.DirectoryInfo(fullNewFolderName);
                }
                catch (Exception ex)
                {
                    new FOGException(string.Format(Common.Properties.Resources.UNABLE_TO_CREATE_FOLDER, fullNewFolderName), ex, true);
                    return null;
                }
                // An existing folder is returned without being recorded, so rollback leaves it in
                // place.
                if (dir.Exists)
                {
                    return dir;
                }

                try
                {
                    dir.Create();
                }
                catch (Exception ex)
                {
                    new FOGException(string.Format(Common.Properties.Resources.UNABLE_TO_CREATE_FOLDER, fullNewFolderName), ex, true);
                    return null;
                }
                // Uses a fresh DirectoryInfo because the earlier instance reports the Exists state
                // it had already read before Create ran.
                dir = new IO.DirectoryInfo(fullNewFolderName);
                if (dir == null || !dir.Exists)
                {
                    new FOGException(string.Format(Common.Properties.Resources.UNABLE_TO_CREATE_FOLDER, fullNewFolderName), null, true);
                    return null;
                }
                else
                {
                    m_createdFolders.Add(dir);
                }
            }
            else
                new FOGException(string.Format(Common.Properties.Resources.UNABLE_TO_CREATE_FOLDER, fullNewFolderName));

            return dir;
        }
        #endregion folders management

        #region folder from path
        /// <summary>
        /// Gets the City folder from the given mxd file path
        /// </summary>
        /// <param name="fullMxdPath">The full path of the mxd file</param>
        /// <returns></returns>
        public IO.DirectoryInfo GetCityFolderFromFullPath(string fullMxdPath)
        {
            try
            {
                IO.FileInfo mxdFile = new IO.FileInfo(fullMxdPath);
                // Climbs three levels above the folder that holds the mxd. For example,
                // X\A\B\C\D\f.mxd gives A. If any level is missing, the null Parent throws and the
                // method returns null.
                return mxdFile.Directory.Parent.Parent.Parent;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Gets the ModelCatalogue folder from the given mxd file path
        /// </summary>
        /// <param name="fullMxdPath">The full path of the mxd file</param>
        /// <returns></returns>
        public IO.DirectoryInfo GetModelCatalogueFolderFromFullPath(string fullMxdPath)
        {
            try
            {
                IO.FileInfo mxdFile = new IO.FileInfo(fullMxdPath);
                // The folder one level above the one that holds the mxd. For example,
                // X\A\B\C\D\f.mxd gives C.
                return mxdFile.Directory.Parent;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Gets the Computation catalogue folder from the given computation Path
        /// </summary>
        /// <param name="fullPath">The full path of the computation folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo GetComputationCatalogueFolderFromFullPath(string fullPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(fullPath))
                {
                    IO.DirectoryInfo dir = new IO.DirectoryInfo(fullPath);
                    // Two levels up, with no check that any folder exists. For example,
                    // X\Cat\Sub\Comp gives Cat.
                    return dir.Parent.Parent;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Gets the Computation sub catalogue folder from the given computation Path
        /// </summary>
        /// <param name="fullPath">The full path of the computation folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo GetComputationSubCatalogueFolderFromFullPath(string fullPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(fullPath))
                {
                    IO.DirectoryInfo dir = new IO.DirectoryInfo(fullPath);
                    // One level up. For example, X\Cat\Sub\Comp gives Sub.
                    return dir.Parent;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Gets the Site catalogue folder from the given site Path
        /// </summary>
        /// <param name="fullPath">The full path of the site folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo GetSiteCatalogueFolderFromFullPath(string fullPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(fullPath))
                {
                    IO.DirectoryInfo dir = new IO.DirectoryInfo(fullPath);
                    // Two levels up, by path only. For example, X\Cat\Sub\Site gives Cat.
                    return dir.Parent.Parent;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Gets the Site sub catalogue folder from the given site Path
        /// </summary>
        /// <param name="fullPath">The full path of the site folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo GetSiteSubCatalogueFolderFromFullPath(string fullPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(fullPath))
                {
                    IO.DirectoryInfo dir = new IO.DirectoryInfo(fullPath);
                    return dir.Parent;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Gets the site folder from the given site Path
        /// </summary>
        /// <param name="fullPath">The full path of the site folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo GetSiteFolderFromFullPath(string fullPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(fullPath))
                {
                    IO.DirectoryInfo dir = new IO.DirectoryInfo(fullPath);
                    // The path is wrapped as it is. The folder may not exist.
                    return dir;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Gets the computation folder from the given computation Path
        /// </summary>
        /// <param name="fullPath">The full path of the computation folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo GetComputationFolderFromFullPath(string fullPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(fullPath))
                {
                    IO.DirectoryInfo dir = new IO.DirectoryInfo(fullPath);
                    // The path is wrapped as it is. The folder may not exist.
                    return dir;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
        #endregion folder from path

        #region get subfolders
        /// <summary>
        /// Get the list of complete city folders (root+model+site+computations) under the specified root
        /// </summary>
        /// <param name="rootPath">the full path of the root folder to search in</param>
        /// <returns>An array of DirectoryInfo found in the root, null otherwise</returns>
        public IO.DirectoryInfo[] GetAllCityFolders(string rootPath)
        {
            IO.DirectoryInfo[] dirs = null;
            IO.DirectoryInfo root;

            try
            {
                root = new IO.DirectoryInfo(rootPath);
                dirs = root.GetDirectories();
            }
            catch (Exception)
            {
                return null;
            }

            List<IO.DirectoryInfo> resultDirs = new List<IO.DirectoryInfo>();
            for (int i = 0; i < dirs.Length; i++)
            {
                // A city folder counts as complete with model, site and computation catalogues.
                // The time series catalogue is not required.
                if (GetSubFolders(dirs[i], ConfigurationManager.ModelCatalogueFolderName) != null &&
                  GetSubFolders(dirs[i], ConfigurationManager.SiteCatalogueFolderName) != null &&
                  GetSubFolders(dirs[i], ConfigurationManager.ComputationCatalogueFolderName) != null)
                    resultDirs.Add(dirs[i]);
            }

            // An empty result is reported as null, not as an empty array.
            if (resultDirs.Count > 0)
                return resultDirs.ToArray();

            return null;
        }

        /// <summary>
        /// Gets all complete model catalogue folders
        /// </summary>
        /// <param name="cityDir">The city root folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo[] GetAllModelCatalogueFolders(IO.DirectoryInfo cityDir)
        {
            IO.DirectoryInfo[] catalogModelFolders = GetSubFolders(cityDir, ConfigurationManager.ModelCatalogueFolderName);
            // Only the first matching catalogue folder is listed.
            if (catalogModelFolders != null && catalogModelFolders.Length > 0)
                return GetSubFolders(catalogModelFolders[0], string.Empty);

            return null;
        }

        /// <summary>
        /// Gets all complete site catalogue folders
        /// </summary>
        /// <param name="cityDir">The city root folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo[] GetAllSiteCatalogueFolders(IO.DirectoryInfo cityDir)
        {
            IO.DirectoryInfo[] catalogSiteFolders = GetSubFolders(cityDir, ConfigurationManager.SiteCatalogueFolderName);
            if (catalogSiteFolders != null && catalogSiteFolders.Length > 0)
                return GetSubFolders(catalogSiteFolders[0], string.Empty);

            return null;
        }

        /// <summary>
        /// Gets all complete computation catalogue folders
        /// </summary>
        /// <param name="cityDir">The city root folder</param>
        /// <returns></returns>
        public IO.DirectoryInfo[] GetAllComputationCatalogueFolders(IO.DirectoryInfo cityDir)
        {
            IO.DirectoryInfo[] catalogComputationFolders = GetSubFolders(cityDir, ConfigurationManager.ComputationCatalogueFolderName);
            if (catalogComputationFolders != null && catalogComputationFolders.Length > 0)
                return GetSubFolders(catalogComputationFolders[0], string.Empty);

            return null;
        }
        /// <summary>
        /// Gets all the subfolders of the specified root directory that matches the given search pattern.
        /// </summary>
        /// <param name="rootDir">The root directory in which the method should seach for subfolders</param>
        /// <param name="searchPattern">The pattern used to find the subfolders. The pattern should not end with an wilcard character.</param>
        /// <returns></returns>
        public IO.DirectoryInfo[] GetSubFolders(IO.DirectoryInfo rootDir, string searchPattern)
        {
            IO.DirectoryInfo[] result = null;
            try
            {
                if (rootDir != null)
                {
                    // A null or empty pattern lists all subfolders.
                    if (string.IsNullOrEmpty(searchPattern))
                        result = rootDir.GetDirectories();
                    else
                        result = rootDir.GetDirectories(searchPattern);
                }
            }
            catch (Exception)
            {
                // An access error is also reported as null, the same as no match.
                return null;
            }

            // No match and an empty folder both give null, so callers test for null rather than
            // Length.
            if (result == null || result.Length == 0)
                return null;

            return result;
        }
        #endregion get subfolders

        #region check project structure from path
        /// <summary>
        /// Checks if the CalveNia is consistent
        /// </summary>
        /// <param name="rootFolder"></param>
        /// <returns></returns>
        public bool IsCalveNiaConsistent(IO.DirectoryInfo rootFolder)
        {
            IO.DirectoryInfo[] dirs = null;
            try
            {
                //geodatabase folder
                if (rootFolder != null &&
                    rootFolder.Exists &&
                    ConfigurationManager.GDBModelFolderName != null)
                    dirs = rootFolder.GetDirectories(ConfigurationManager.GDBModelFolderName);
            }
            catch (Exception)
            {
                return false;
            }

            if (dirs != null && dirs.Length > 0)
            {
                try
                {
                    //mxd file
                    IO.FileInfo mxd = new IO.FileInfo(IO.Path.Combine(rootFolder.FullName, rootFolder.Name + ".mxd"));
                    //metadata file
                    IO.FileInfo metadata = new IO.FileInfo(IO.Path.Combine(rootFolder.FullName, ConfigurationManager.MetadataXmlFileName));

                    return mxd.Exists && metadata.Exists;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if the city folder is consistent
        /// </summary>
        /// <param name="mxdFilePath">The full path of the mxd file</param>
        /// <returns></returns>
        public bool IsCalveNiaConsistent(string mxdFilePath)
        {
            try
            {
                IO.FileInfo mxdFile = new IO.FileInfo(mxdFilePath);
                if (mxdFile.Exists)
                {
                    IO.DirectoryInfo cityFolder = mxdFile.Directory;
                    // Unlike the DirectoryInfo overload, this one does not check the mxd name
                    // against the folder name. Any existing mxd in the folder qualifies.
                    if (ConfigurationManager.GDBModelFolderName != null &&
                        cityFolder.GetDirectories(ConfigurationManager.GDBModelFolderName).Length > 0)
                    {
                        //metaadata file
                        return IO.File.Exists(IO.Path.Combine(cityFolder.FullName, ConfigurationManager.MetadataXmlFileName));
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Checks if the SiteFolder is consistent
        /// </summary>
        /// <param name="rootFolder"></param>
        /// <returns></returns>
        public bool IsSiteFolderConsistent(IO.DirectoryInfo rootFolder)
        {
            try
            {
                if (rootFolder == null || !rootFolder.Exists)
                    return false;
                //optional folder
                IO.DirectoryInfo[] dirsOptional = rootFolder.GetDirectories(ConfigurationManager.DefaultOptionalFolderName);
                //raster folder
                IO.DirectoryInfo[] dirsRaster = rootFolder.GetDirectories(ConfigurationManager.DefaultRasterFolderName);

                // Only the optional and raster folders are required. The urban folder is not
                // checked.
                if (dirsOptional.Length == 0 || dirsRaster.Length == 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Checks if the ComputationFolder is consistent
        /// </summary>
        /// <param name="rootFolder"></param>
        /// <returns></returns>
        public bool IsComputationFolderConsistent(IO.DirectoryInfo rootFolder)
        {
            // A computation folder counts as consistent whenever it exists. Its contents are not
            // checked.
            if (rootFolder == null || !rootFolder.Exists)
                return false;
            return true;
        }
        #endregion check project structure from path

        #region rollback methods
        /// <summary>
        /// Delete the folders created during the current session
        /// </summary>
        public void UndoDirectoryCreation()
        {
            // Walks the list backwards because a subfolder is always recorded after its parent.
            // This deletes the deepest folders first. Delete(true) removes the contents as well.
            for (int i = m_createdFolders.Count - 1; i >= 0; i--)
            {
                // A failed delete is ignored so that the remaining folders are still tried. The
                // list is cleared afterwards either way, so a folder that could not be deleted is
                // no longer tracked.
                try
                {
                    m_createdFolders[i].Delete(true);
                }
                catch (Exception)
                {
                }
            }

            m_createdFolders.Clear();
        }

        /// <summary>
        /// Clear the created folders of the list so the created folders won't be deleted
        /// </summary>
        public void AcceptDirectoryCreation()
        {
            // After this call, UndoDirectoryCreation has nothing to remove for the folders created
            // so far.
            m_createdFolders.Clear();
        }

        #endregion rollback methods
        #endregion public methods
        #endregion methods

        #region private methods
        #endregion private methods
        /// <summary>
        /// Records only the folders this instance actually created, in creation order. Folders that
        /// already existed are never added, so UndoDirectoryCreation cannot delete anything that
        /// was there before the session.
        /// </summary>
        private List<IO.DirectoryInfo> m_createdFolders = new List<IO.DirectoryInfo>();
    }
}
