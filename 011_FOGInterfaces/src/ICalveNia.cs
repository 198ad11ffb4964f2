/*
 * Contracts for an open project and the objects around it. ICalveNiaFactory, which is also an
 * ICalveNiaTypeConfiguration, creates ICalveNia instances, and each project points back to its
 * factory. ICalveNiaRepository handles the user session, opening, copying, cutting and template
 * folders. A project exposes its configuration, metadata, structure and an importer. An import
 * flows from ICalveNiaDataImportParameters through an ICalveNiaDataImportWorkspace to per-table
 * ICalveNiaTableImportInfo entries. Metadata is read and written by internal name, and common
 * entries are also exposed as typed properties.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using System.IO;
using FOG.Interfaces;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Interfaces
{
    /// <summary>
    /// An open CalveNia: its paths, configuration, metadata, structure and data import.
    /// </summary>
    public interface ICalveNia
    {
        /// <summary>
        /// Link back to the creating factory. ICalveNiaFactory extends ICalveNiaTypeConfiguration,
        /// so a project's default spatial reference codes, caption, name and license module are
        /// reached through this property.
        /// </summary>
        ICalveNiaFactory Factory { get; }

        string ProjectPath { get; }
        string MxdFilePath { get; }
        string DemoLicenseMessage { get; }
        ProjectTypes ProjectType { get; }

        void LoadProject();
        void CloseProject();
        void DeleteProject();

        IFogConfigurationManager ConfigurationManager { get; }

        IFOGBaseProjectConfiguration Configuration { get; }

        ICalveNiaMetadata Metadata { get; }
        IFogStructure Structure { get; }
        ICalveNiaDataImporter DataTransferer { get; }
        ICalveNiaGuiConfiguration GuiConfiguration { get; }
        IFogSettingsManager SettingsManager { get; }

        /// <summary>
        /// Overload taking an ICalveNia. It sits beside object.Equals, so a call whose argument is
        /// typed as ICalveNia binds here, while an argument typed as object binds to object.Equals.
        /// </summary>
        bool Equals(ICalveNia project);

        /// <summary>
        /// Typed as IWin32Window, so it can be passed as the owner of WinForms dialogs such as
        /// IFogParameterSetManager.Show.
        /// </summary>
        IWin32Window OwnerHWnd { get; }

        /// <summary>
        /// Project-level cut with explicit CutProjectOptions. ICalveNiaRepository.CutProject is the
        /// repository entry point, which takes only the source project and returns a bool.
        /// </summary>
        void CutTo(ICalveNia other, CutProjectOptions options);
        /// <summary>
        /// Takes an array of ArcGIS UIDs for dockable windows. Going by the parameter name, these
        /// are the windows exempted from closing.
        /// </summary>
        void CloseAllWindows(ESRI.ArcGIS.esriSystem.UID[] exceptDockables);

        void UpdateProjectUiCulture();

        bool IsTooOld { get; }

        /// <summary>
        /// Dockable window implementations this project type registers.
        /// </summary>
        IDockableWindowImplementations DockableWindowImplementations { get; }

        /// <summary>
        /// Opens the project's properties for editing.
        /// </summary>
        void Edit(ICalveNiaRepository projectRepository);
    }

    /// <summary>
    /// Single parameterless callback, so a listener is not handed the new project as an argument.
    /// </summary>
    public interface ICalveNiaChangeListener
    {
        void CurrentProjectChanged();
    }

    /// <summary>
    /// Source side of an import: the workspace type, plus one call returning a string-keyed
    /// dictionary of tables for each dataset name.
    /// </summary>
    public interface ICalveNiaDataImportDataSource
    {
        ImportWorkspaceType WorkspaceType { get; }

        IDictionary<string, ITable> GetDatasetsTables(string datasetName);
    }

    /// <summary>
    /// Adds settable values to the runtime parameters: a step limit, the map spatial reference, a
    /// value conversion flag and the workspace to read from.
    /// </summary>
    public interface ICalveNiaDataImportParameters : ICalveNiaDataImportRuntimeParameters
    {
        int MaxStepsToImport { get; set; }

        ESRI.ArcGIS.Geometry.ISpatialReference MapSpatialReference { get; set; }
        bool TryToConvertValues { get; set; }

        ICalveNiaDataImportWorkspace ImportWorkspace { get; set; }

    }
    /// <summary>
    /// Container of data import parameters, that cannot be serialized 
    /// into report.
    /// e.g. reference to input data source (workspace) inside the import dialog.
    /// </summary>
    public interface ICalveNiaDataImportRuntimeParameters
    {
        ImportDataTransferMode TransferMode { get; set; }

        /// <summary>
        /// Maps a string key to an ICalveNiaTableImportInfo, which carries the target element,
        /// source table, field map and default values. The setter lets a caller replace the whole
        /// dictionary.
        /// </summary>
        Dictionary<string, ICalveNiaTableImportInfo> Associations { get; set; }

        IFogImportOptions AdditionalOptions { get; set; }

    }

    /// <summary>
    /// Extends the data source with the ArcGIS workspace, its directory, association rules, table
    /// lookups and Mdb-specific table handling.
    /// </summary>
    public interface ICalveNiaDataImportWorkspace : ICalveNiaDataImportDataSource
    {
        IWorkspace Workspace { get; set; }
        string WorkspaceDirectory { get; set; }

        IAssociationsFactory Rules { get; }

        /// <summary>
        /// Two-level dictionary from string to string to ITable, the same nesting that repeated
        /// GetDatasetsTables calls would give. It is get-only, but callers can still change its
        /// contents through IDictionary.
        /// </summary>
        IDictionary<string, IDictionary<string, ITable>> FeatureClasses { get; }

        /// <summary>
        /// Translates an internal table name into a string table name. Together with
        /// RenameIncorrectMdbTables(path) and RepairOriginalMdbTables it forms the Mdb part of the
        /// workspace contract.
        /// </summary>
        string GetRealMdbTableName(string internalTableName);
        ITable GetTable(string datasetName, string tableName);
        void RenameIncorrectMdbTables(string path);
        void RepairOriginalMdbTables();

        void Clear();
    }

    public interface ICalveNiaDataImporter
    {
        /// <summary>
        /// PreValidateImport and ImportData take the same parameters and progress bar, so one
        /// parameters object can be checked first and then passed on to the import.
        /// </summary>
        IFogDatabasePreImportValidationResult PreValidateImport(ICalveNiaDataImportParameters parameters, IFogProgressBar progressBar);

        /// <summary>
        /// Returns an ArcGIS IEnvelope rather than a success flag. Warnings is a separate list of
        /// strings.
        /// </summary>
        IEnvelope ImportData(ICalveNiaDataImportParameters parameters, IFogProgressBar progressBar);
        void ShowDataTransferDialog();
        void ImportTerrainDataset(IRasterDataset rasterDataset, IFogProgressBar progressBar);


        IList<string> Warnings { get; }
    }

    /// <summary>
    /// Adds an overload taking an import type string. Code holding only ICalveNiaDataImporter must
    /// test for this interface, for example with 'is' or 'as', to reach it.
    /// </summary>
    public interface ICalveNiaDataImporter2 : ICalveNiaDataImporter
    {
        void ShowDataTransferDialog(string importType);
    }

    /// <summary>
    /// Being IDisposable, an editing context can be held in a using statement so that Dispose runs
    /// when the block exits, even on an exception.
    /// </summary>
    public interface ICalveNiaEditingContext : IDisposable
    {
        IFogEditorEvents EditorEvents { get; }
        bool IsEditingCurrentProject { get; }
    }

    /// <summary>
    /// ICalveNia.Factory returns this type, so the factory that creates projects is also where
    /// their type settings are read.
    /// </summary>
    public interface ICalveNiaFactory : ICalveNiaTypeConfiguration
    {
        ICalveNia InstantiateProject();

        /// <summary>
        /// The manager of the project type's sample data, or null when it has none.
        /// </summary>
        IExampleDataManager InitializeSampleDataManager();
    }

    /// <summary>
    /// ProfileDrawersFactory and LayoutProfileDrawersFactory are separate properties of the same
    /// type, so a project type can supply different drawers to each.
    /// </summary>
    public interface ICalveNiaGuiConfiguration 
    {
        ITimeSerieViewerControl TimeSeriesViewerControl { get; }
        IProfileDrawersFactory ProfileDrawersFactory { get; }
        IProfileDrawersFactory LayoutProfileDrawersFactory { get; }
        ILongitudinalProfileElementsUpdater ProfileElementsUpdater { get; }
    }

    /// <summary>
    /// Two parameterless hooks. CheckIfProjectIsTooOld sits beside the read-only ICalveNia.IsTooOld
    /// flag.
    /// </summary>
    public interface ICalveNiaInitialize
    {
        void CheckIfProjectIsTooOld();
        void OnBeforeAssignedAsCurrent();
    }

    public interface ICalveNiaLicense
    {
        DemoModeUsage GetDemoModeUsage();
    }

    /// <summary>
    /// Metadata is reached in two ways: GetValue and SetValue keyed by an internal name string, and
    /// typed read-only properties for common entries. SetValue, Update and CopyValues all return a
    /// bool.
    /// </summary>
    public interface ICalveNiaMetadata
    {
        object GetValue(string internalName);
        string GetStringValueOrEmpty(string internalName);
        /// <summary>
        /// A separate check for an undefined entry, apart from the getters, which always return an
        /// object or a string.
        /// </summary>
        bool IsUndefinedValue(string internalName);
        bool SetValue(string internalName, object value);

        object[] GetAllVisibleValues();

        IMetadataDomainDescription GetDomain(string internalName);

        void SaveLastModifiedNow(bool needUpdateTimeStamp);
        ProjectTypes GetEngineTypeFromMetadata();
        bool Update(bool isWorkspace, bool updateTimestamp);
        bool CopyValues(ICalveNiaMetadata metadata);

        string ProjectGuid { get; }
        string BaseGroup { get; }
        string ScenarioGroup { get; }
        string ModelName { get; }
        string CityCatalogue { get; }
        string ModelCatalogue { get; }
        string Prefix { get; }
        string SitePath { get; }
        string SiteStore { get; }
        /// <summary>
        /// Site and computation locations each come as a path, a store with its WorkspaceHiveType,
        /// a catalogue, a catalogue name and a subcatalogue.
        /// </summary>
        WorkspaceHiveType SiteStoreType { get; }
        string SiteCatalogue { get; }
        string SiteCatalogueName { get; }
        string SiteSubcatalogue { get; }
        string ComputationPath { get; }
        string ComputationStore { get; }
        WorkspaceHiveType ComputationStoreType { get; }
        string ComputationCatalogue { get; }
        string ComputationCatalogueName { get; }
        string ComputationSubcatalogue { get; }
        string LastDownload { get; }
        string LastUpload { get; }
        string LastModified { get; }
        string LastUser { get; }
        /// <summary>
        /// The map spatial reference appears both as an int code and as an ISpatialReference. Both
        /// are settable, and the contract states no link between them.
        /// </summary>
        int MapSpatialReferenceCode { get; set; }
        ISpatialReference MapSpatialReference { get; set; }
        ISpatialReference DistanceSpatialReference { get; set; }
        bool Initialized { get; set; }

        string Description { get; }
        string Version { get; }
        string ProjectVersion { get; }

        void Reload();

        /// <summary>
        /// Workspace and name of the project's raster dataset.
        /// </summary>
        string RasterDatasetWorkspacePath { get; }
        string RasterDatasetName { get; }
    }

    /// <summary>
    /// Its members match the parameters of ICalveNiaRepository.GetCreateModelTemplate: ProjectType
    /// and MainSpatialReference from the base interface, plus this spatial index size.
    /// </summary>
    public interface ICalveNiaNewTemplateName : ICalveNiaTemplateName
    {
        float RecommendedSpatialIndexSize { get; set; }
    }

    /// <summary>
    /// Extends IFOGRepository with user session, project commands and template folders. GetProject
    /// takes an MxdFilePath string of the same type that ICalveNia exposes.
    /// </summary>
    public interface ICalveNiaRepository : IFOGRepository
    {
        IFOGServerRepository ServerRepository { get; }

        DirectoryInfo WorkspaceDir { get; }
        DirectoryInfo ExternalDir { get; }
        DirectoryInfo ServerDir { get; }

        bool MultiUserMode { get; }

        bool LoadRecentProjects();
        void EditProject();
        void OpenProject();
        void CloseProject();
        /// <summary>
        /// Returns void and reports the copy's file name through the out parameter.
        /// </summary>
        void CopyProject(ICalveNia sourceProject, out string projectCopyMxdFileName);
        /// <summary>
        /// Logs on a user and loads the projects.
        /// </summary>
        void Logon();
        void Logoff();
        /// <summary>
        /// Returns a bool, unlike CopyProject. ICalveNia.CutTo is the project-level cut that takes
        /// explicit options.
        /// </summary>
        bool CutProject(ICalveNia sourceProject);
        void DownloadProject();
        void UploadProject();
        void CreateNewProject();

        ICalveNia GetProject(string mxdFilePath);

        /// <summary>
        /// Uses the delegate type ICalveNiaRepository_CurrentProjectChangedEventHandler.
        /// ICalveNiaChangeListener offers a parameterless callback of the same name.
        /// </summary>
        event ICalveNiaRepository_CurrentProjectChangedEventHandler OnCurrentProjectChanged;

        /// <summary>
        /// The model template folder for a new project of the type and spatial reference,
        /// created when it does not exist yet.
        /// </summary>
        DirectoryInfo GetCreateModelTemplate(ProjectTypes projectType, ISpatialReference mapSpatialReference, float recommendedSpatialIndexSize);
    }

    /// <summary>
    /// Per-table import settings, all settable: the target FogElement, the source ITable, a
    /// string-to-string Map, layer names and per-key DefaultValues. CreateIndicesMapping returns an
    /// IFogFieldMapping.
    /// </summary>
    public interface ICalveNiaTableImportInfo
    {
        IFogElement FogElement { get; set; }
        ITable CorrespondingTable { get; set; }
        IDictionary<string, string> Map { get; set; }
        string LayerName { get; set; }
        string LayerFieldName { get; set; }
        IDictionary<string, object> DefaultValues { get; set; }
        IFogFieldMapping CreateIndicesMapping();
    }

    public interface ICalveNiaTemplateName
    {
        ProjectTypes ProjectType { get; set; }
        ESRI.ArcGIS.Geometry.ISpatialReference MainSpatialReference { get; set; }
    }

    /// <summary>
    /// Type-level settings: the template folder name, three default spatial reference codes as
    /// ints, the project type, the license module and the naming. SynonimNames gives names besides
    /// Name.
    /// </summary>
    public interface ICalveNiaTypeConfiguration
    {
        string GdbTemplatesFolderName { get; }
        int DefaultSpatialReferenceCode { get; }
        int DefaultMapSpatialReferenceCode { get; }
        int DefaultDistanceSpatialReferenceCode { get; }

        ProjectTypes ProjectType { get; }
        LicenseModuleType LicenseType { get; }

        IHelpSystem CreateHelpSystem(IFogConfigurationManager configurationManager);

        string Caption { get; }
        string Name { get; }
        IEnumerable<string> SynonimNames { get; }
    }

    public interface IFogReadonlyConnectionTableRow
    {
        string CatchmentID { get; set; }
        string ConnectionPointID { get; set; }
    }

    /// <summary>
    /// Enumerable collection of catchment-to-connection-point rows.
    /// FindFirstConnectionByRunoffAreaID returns one row, not a list.
    /// </summary>
    public interface IFogReadonlyConnectionTableRowCollection : IEnumerable<IFogReadonlyConnectionTableRow>
    {
        void Add(IFogReadonlyConnectionTableRow item);

        void AddRange(IEnumerable<IFogReadonlyConnectionTableRow> rowCollection);

        int Count { get; }

        IFogReadonlyConnectionTableRow FindFirstConnectionByRunoffAreaID(string runoffAreaId);
    }

    /// <summary>
    /// Name and path of a listed project, plus an Exists flag to check before opening it.
    /// </summary>
    public interface IFogRecentProject
    {
        string Name { get; }
        string MxdFilePath { get; }
        bool Exists { get; }
    }

    /// <summary>
    /// Each end of a relationship is exposed twice: as element and field name strings, and as
    /// IFogDataLayerSet and IFogField objects. Clone returns a copy typed as IFogRelationship.
    /// </summary>
    public interface IFogRelationship
    {
        IFogRelationship Clone();
        string OriginElementName { get; }
        string OriginFieldName { get; }
        string OriginFilteringFieldName { get; }
        object OriginFilteringValue { get; }
        string DestinationElementName { get; }
        string DestinationFieldName { get; }

        IFogDataLayerSet OriginElement { get; }
        IFogField OriginField { get; }
        IFogField OriginFilteringField { get; }
        IFogDataLayerSet DestinationElement { get; }
        IFogField DestinationField { get; }
        RelationshipSynchronizationStrategy OnOriginDeletedAction { get; }
    }
}
