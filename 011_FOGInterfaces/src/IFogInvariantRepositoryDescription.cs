namespace FOG.Interfaces
{
    /// <summary>
    /// Fixed names of the repository's folders and files, and the time stamp format.
    /// </summary>
    public interface IFogInvariantRepositoryDescription
    {
        /// <summary>
        /// Current time as a string, in the form written to project metadata.
        /// </summary>
        string GetTimeString();

        string ApplicationTasksFileName { get; }
        string CalibrationCatalogueName { get; }
        string ComputationCatalogueFolderName { get; }
        string DefaultOptionalFolderName { get; }
        string DefaultRasterFolderName { get; }
        string DefaultUrbanFolderName { get; }
        string DefaultUserSettingsFolderName { get; }
        string DiaryTxtFilename { get; }
        string GdbModelFolderName { get; }
        string GdbSiteFolderName { get; }
        string MetadataXmlFileName { get; }
        string ModelCatalogueFolderName { get; }
        string SiteCatalogueFolderName { get; }
        string TemplateUserSettingsFileName { get; }
        string TemplatesFolderName { get; }
        string TemplatesModelFolderName { get; }
        string TemplatesSiteFolderName { get; }
        string TemplatesUnknownFolderName { get; }
        string TemplatesWgsFolderName { get; }
        string TimeSeriesCatalogueFolderName { get; }
        string UntitledMxdFileName { get; }
    }
}
