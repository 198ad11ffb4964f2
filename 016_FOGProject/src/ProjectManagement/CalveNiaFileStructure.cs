namespace FOG.Project.ProjectManagement
{
    using System;
    using System.IO;
    using FOG.Interfaces;

    /// <summary>
    /// Filter which helps to copy only CalveNia related files from one location to another one.
    /// </summary>
    public abstract class CalveNiaFileFilter
    {
        /// <summary>
        /// Score lock file extension.
        /// </summary>
        protected const string LOCK_EXTENSION = ".lock";

        /// <summary>
        /// Score free list file extension.
        /// </summary>
        protected const string FREE_LIST_EXTENSION = ".freelist";

        /// <summary>
        /// Gets or sets FOG repository layout.
        /// </summary>
        public FogInvariantRepositoryDescription RepositoryLayout { get; set; }

        /// <summary>
        /// Gets a method that determines whether or not the specified file is CalveNia related file.
        /// </summary>
        /// <returns>Path validator method.</returns>
        public abstract Predicate<string> GetFilePathFilter();

        /// <summary>
        /// Gets a method that determines whether specified directory can contain CalveNia related files.
        /// </summary>
        /// <returns>Path validator method.</returns>
        public Predicate<string> GetRelativeDirectoryPathFilter()
        {
            return filePath =>
                   {
                       // Both slash kinds are trimmed so that "\Model\x" and "/Model/x" both match
                       // the folder prefix. Trimming '\' first and '/' second leaves a path like
                       // "\/Model" with its '\' in place.
                       var cleanFilePath = filePath.Trim(new[] { '\\' });

                       cleanFilePath = cleanFilePath.Trim(new[] { '/' });

                       // This is a prefix test ignoring case, so "ModelBackup" also passes when
                       // the folder name is "Model".
                       return cleanFilePath.StartsWith(this.RepositoryLayout.GdbModelFolderName, StringComparison.OrdinalIgnoreCase);
                   };
        }
    }

    /// <summary>
    /// Provides CalveNia file structure related info.
    /// </summary>
    public static class CalveNiaFileStructureHelper
    {
        /// <summary>
        /// Gets location of project database with model data.
        /// </summary>
        /// <param name="project">CalveNia.</param>
        /// <returns>Absolute path.</returns>
        public static string GetModelDatabasePath(this ICalveNia project)
        {
            return Path.Combine(
                project.ProjectPath,
                project.ConfigurationManager.RepositoryDescription.GdbModelFolderName);
        }

        /// <summary>
        /// Gets location of project database with model data.
        /// </summary>
        /// <param name="projectName">Calvenia name.</param>
        /// <param name="configurationManager">FOG configuration manager.</param>
        /// <returns>Absolute path.</returns>
        internal static string GetModelDatabasePath(
            this CalveNiaRepositoryName projectName,
            IFogConfigurationManager configurationManager)
        {
            return Path.Combine(projectName.NewProjectDir.FullName, configurationManager.RepositoryDescription.GdbModelFolderName);
        }

        /// <summary>
        /// Gets location of project database with model data.
        /// </summary>
        /// <param name="rootPath">Database root directory.</param>
        /// <param name="configurationManager">FOG configuration manager.</param>
        /// <returns>Absolute path.</returns>
        public static string GetModelDatabasePath(string rootPath, IFogConfigurationManager configurationManager)
        {
            return Path.Combine(rootPath, configurationManager.RepositoryDescription.GdbModelFolderName);
        }

        /// <summary>
        /// Gets location of project rasters.
        /// </summary>
        /// <param name="project">CalveNia.</param>
        /// <returns>Absolute path or null if site path is not chosen.</returns>
        public static string GetRasterLocationPath(this ICalveNia project)
        {
            // A null result here means "no site chosen". Callers must check it before combining
            // paths.
            if (string.IsNullOrEmpty(project.Metadata.SitePath))
            {
                return null;
            }

            return Path.Combine(
                project.Metadata.SitePath,
                project.ConfigurationManager.RepositoryDescription.DefaultRasterFolderName);
        }

        /// <summary>
        /// Gets location of project diary.txt file.
        /// </summary>
        /// <returns>Absolute path.</returns>
        public static string GetDiaryFileLocation(this ICalveNia project)
        {
            return Path.Combine(project.ProjectPath, project.ConfigurationManager.RepositoryDescription.DiaryTxtFilename);
        }

        /// <summary>
        /// Gets location of the time series catalogue in the project range folder.
        /// </summary>
        /// <remarks>
        /// File structure:
        /// RangeName\Sites\SiteName\Projects\ProjectName.
        /// </remarks>
        /// <param name="project">CalveNia.</param>
        /// <returns>Time series catalogue path.</returns>
        public static string GetTimeSeriesCatalogLocation(this ICalveNia project)
        {
            // Going up three levels from ...\Range\Sites\Site\Projects\P gives ...\Range\Sites,
            // not Range.
            var range = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(project.ProjectPath)));

            // GetDirectoryName returns null at a root, so a path too shallow for three levels
            // yields null.
            if (range == null)
            {
                return null;
            }

            return Path.Combine(
                range,
                project.ConfigurationManager.RepositoryDescription.TimeSeriesCatalogueFolderName);
        }

        /// <summary>
        /// Gets location of the calibration catalogue in the project range folder.
        /// </summary>
        /// <remarks>
        /// File structure:
        /// RangeName\Sites\SiteName\Projects\ProjectName.
        /// </remarks>
        /// <param name="project">CalveNia.</param>
        /// <returns>Calibration catalogue path.</returns>
        public static string GetCalibrationCatalogLocation(this ICalveNia project)
        {
            // This uses the same three-level walk as the time series catalogue, with the same null
            // case for shallow paths.
            var range = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(project.ProjectPath)));

            if (range == null)
            {
                return null;
            }

            return Path.Combine(
                range,
                project.ConfigurationManager.RepositoryDescription.CalibrationCatalogueName);
        }

        /// <summary>
        /// Gets location of project metadata(general info in FIS form) xml file.
        /// </summary>
        /// <param name="project">CalveNia.</param>
        /// <returns>Absolute path.</returns>
        public static string GetMetadataFileLocation(this ICalveNia project)
        {
            return Path.Combine(
                project.ProjectPath,
                project.ConfigurationManager.RepositoryDescription.MetadataXmlFileName);
        }

        /// <summary>
        /// Gets location of project metadata(general info in FIS form) xml file.
        /// </summary>
        /// <param name="rootPath">Database root directory.</param>
        /// <param name="configurationManager">FOG configuration manager.</param>
        /// <returns>Absolute path.</returns>
        public static string GetMetadataFileLocation(string rootPath, IFogConfigurationManager configurationManager)
        {
            return Path.Combine(rootPath, configurationManager.RepositoryDescription.MetadataXmlFileName);
        }
    }
}
