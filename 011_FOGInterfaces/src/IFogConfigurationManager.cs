using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    /// <summary>
    /// Holds configuration, folder names, template paths, users and project types for the add-in.
    /// </summary>
    public interface IFogConfigurationManager
    {
        IApplication Application { get; }
        IFogExtension Extension { get; }

        IFOGGlobalProperies GlobalProperties { get; }

        string UntitledMxdFilePath { get; }
        string GDBModelFolderName { get; }
        string GdbSiteFolderName { get; }
        string DefaultRasterFolderName { get; }
        string DefaultOptionalFolderName { get; }
        string DefaultUrbanFolderName { get; }
        string ComputationCatalogueFolderName { get; }
        string TimeSeriesCatalogueFolderName { get; }
        string ModelCatalogueFolderName { get; }
        string SiteCatalogueFolderName { get; }

        string MetadataXmlFileName { get; }

        IFogMetadataTableStructure MetadataTableStructure { get; }

        void LoadXmlConfiguration();
        void UpdateXmlConfiguration();

        IFOGBaseProjectConfiguration GetProjectConfiguration(ProjectTypes projectType);

        /// <summary>
        /// Returns false when the user cannot be made current.
        /// </summary>
        bool SetCurrentUserByName(string userName);
        void Logoff();

        IFogUser CurrentUser { get; }

        string LastUserName { get; }

        IFogUser GetUser(string userName);
        bool AddUser(string userName);
        void RemoveUser(string userName);

        //returns the all user nemes
        string[] GetAllUserNames();

        bool ShowUntitledMxd(bool justNewButton);

        string CurrentMxdFile { get; set; }

        /// <summary>
        /// Gives the spatial reference code used by default for new projects of this type.
        /// </summary>
        int GetDefaultSpatialReferenceCode(ProjectTypes projectType);

        string GetTemplateWGSModelGDBPath(ProjectTypes projectType);
        string GetTemplateWGSSiteGDBPath(ProjectTypes projectType);

        /// <summary>
        /// Custom templates depend on the chosen spatial reference, unlike the WGS ones.
        /// </summary>
        string GetTemplateCustomModelGDBPath(ProjectTypes projectType, ISpatialReference spatialReference);
        string GetTemplateCustomSiteGDBPath(ProjectTypes projectType, ISpatialReference spatialReference);

        string GetNewModelTemplatePath(ProjectTypes projectType, ISpatialReference spatialReference);
        string GetNewSiteTemplatePath(ProjectTypes projectType, ISpatialReference spatialReference);

        /// <summary>
        /// Gives the license module that a project type needs.
        /// </summary>
        LicenseModuleType GetModuleTypeForProject(ProjectTypes projectType);

        IEnumerable<ProjectTypes> AvailableProjectTypes { get; }

        IEnumerable<ICalveNiaTypeConfiguration> AvailableProjectTypeConfigurations { get; }

        ICalveNiaTypeConfiguration GetProjectTypeConfiguration(ProjectTypes projectType);

        ProjectTypes GetProjectTypeByEngineName(string name);

        /// <summary>
        /// This procedure both checks availability on local machine and licensed permission.
        /// </summary>
        /// <param name="projectType"></param>
        /// <returns></returns>
        bool IsProjectAvailable(ProjectTypes projectType);

        /// <summary>
        /// Checks the license only; IsProjectAvailable also checks the local machine.
        /// </summary>
        bool IsProjectLicensed(ProjectTypes projectType);

        /// <summary>
        /// This function creates project object, like site or model.
        /// This function should not be used directly for project object creation.
        /// Use CalveNia.Open function instead.
        /// </summary>
        /// <param name="projectType"></param>
        /// <param name="projectPath"></param>
        /// <param name="metadata"></param>
        /// <returns></returns>
        ICalveNia CreateProjectObject(ProjectTypes projectType, string projectPath, ICalveNiaMetadata metadata);

        string ApplicationDataPath { get; }

        /// <summary>
        /// Fixed folder and file names of the repository.
        /// </summary>
        IFogInvariantRepositoryDescription RepositoryDescription { get; }

        /// <summary>
        /// Full version of the running application, as text.
        /// </summary>
        string FogApplicationVersion { get; }

        /// <summary>
        /// Puts the sample projects back to their installed state.
        /// </summary>
        void ResetSampleData();
    }
}
