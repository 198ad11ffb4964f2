/*
 * Builds the full file paths to a project's site data and computation data from its metadata. Both
 * paths start at the hive directory joined with the city catalogue. They then add a folder name
 * from the repository description, followed by the catalogue, the subcatalogue and the file name.
 * Each method returns an empty string when any of its three metadata parts is null or empty.
 * Path.Combine drops the earlier parts when a later part is rooted.
 */
using System.IO;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement
{
    internal class FogRepositoryPathConstructor
    {
        public FogRepositoryPathConstructor(IFogConfigurationManager configurationManager)
        {
            ConfigurationManager = configurationManager;
        }

        public IFogConfigurationManager ConfigurationManager { get; private set; }

        /// <summary>
        /// Example: hive H, city C, site folder name F, catalogue A, subcatalogue B and name N give
        /// H\C\F\A\B\N on Windows.
        /// </summary>
        public string GetSiteDataPath(string hiveDirectoryPath, ICalveNiaMetadata metadata)
        {
            if (string.IsNullOrEmpty(metadata.SiteCatalogue)
                || string.IsNullOrEmpty(metadata.SiteSubcatalogue)
                || string.IsNullOrEmpty(metadata.SiteCatalogueName))
                return string.Empty;

            string cityDirectoryPath = GetCityDirectoryPath(hiveDirectoryPath, metadata);
            string cityDirPath = Path.Combine(cityDirectoryPath,
                                       ConfigurationManager.RepositoryDescription.SiteCatalogueFolderName);
            string storageDirectoryPath = Path.Combine(cityDirPath, metadata.SiteCatalogue);
            string siteDirPath = Path.Combine(storageDirectoryPath, metadata.SiteSubcatalogue);
            string siteFilePath = Path.Combine(siteDirPath, metadata.SiteCatalogueName);

            return siteFilePath;
        }
        /// <summary>
        /// Uses the same layout as the site path, but with the computation folder name and the
        /// computation catalogue, subcatalogue and name.
        /// </summary>
        public string GetComputationDataPath(string hiveDirectoryPath, ICalveNiaMetadata metadata)
        {
            if (string.IsNullOrEmpty(metadata.ComputationCatalogue)
                || string.IsNullOrEmpty(metadata.ComputationSubcatalogue)
                || string.IsNullOrEmpty(metadata.ComputationCatalogueName))
                return string.Empty;

            string cityDirectoryPath = GetCityDirectoryPath(hiveDirectoryPath, metadata);
            string txtCatalogueName = Path.Combine(cityDirectoryPath,
                                                   ConfigurationManager.RepositoryDescription.ComputationCatalogueFolderName);
            string storageDirectoryPath = Path.Combine(txtCatalogueName, metadata.ComputationCatalogue);
            string computationSubcatalogueDirPath = Path.Combine(storageDirectoryPath, metadata.ComputationSubcatalogue);
            string computationFilePath = Path.Combine(computationSubcatalogueDirPath,
                                                     metadata.ComputationCatalogueName);
            return computationFilePath;
        }
        
        /// <summary>
        /// CityCatalogue is not checked here. An empty value leaves the result at the hive
        /// directory itself.
        /// </summary>
        private string GetCityDirectoryPath(string hiveDirectoryPath, ICalveNiaMetadata metadata)
        {
            return Path.Combine(hiveDirectoryPath, metadata.CityCatalogue);
        }
    }
}
