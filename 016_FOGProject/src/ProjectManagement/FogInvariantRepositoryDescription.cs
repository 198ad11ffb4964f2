/*
 * Supplies fixed folder and file names for a repository's layout, plus a timestamp formatter. The
 * names cover templates, catalogues for sites, models, time series, computations and calibration,
 * geodatabase folders, and standard files. Every name is assigned in the constructor and has a
 * private setter, so each instance carries the same values. XmlIgnore keeps them out of XML
 * written from this type.
 */
namespace FOG.Project.ProjectManagement
{
    using FOG.Interfaces;
    using System;
    using System.Xml.Serialization;

    public class FogInvariantRepositoryDescription : IFogInvariantRepositoryDescription
    {
        /// <summary>
        /// Year-month-day order with a 24-hour clock makes stamps sort correctly as text; two
        /// spaces separate the date part from the time part.
        /// </summary>
        private const string DATETIME_STRING_FORMAT = "yyyy-MM-dd  HH:mm:ss";
        /// <summary>
        /// FogGlobalProperties reads the value of this name from the registry rather than from its
        /// settings file.
        /// </summary>
        public const string FOG_INSTALL_PATH_VALUE_NAME = "Install path";

        /// <summary>
        /// "Model.gdb" and "Urban.gdb" are folder names because a file geodatabase is a directory
        /// with the .gdb extension.
        /// </summary>
        public FogInvariantRepositoryDescription()
        {
            this.TemplatesSiteFolderName = "Site";
            this.TemplatesWgsFolderName = "WGS";
            this.ApplicationTasksFileName = "tasks.xml";
            this.TemplateUserSettingsFileName = "UserSettings.xml";
            this.DefaultUserSettingsFolderName = "User settings";
            this.DiaryTxtFilename = "diary.txt";
            this.DefaultUrbanFolderName = "Urban";
            this.DefaultRasterFolderName = "Terrain";
            this.DefaultOptionalFolderName = "Optional";
            this.SiteCatalogueFolderName = "Sites";
            this.ModelCatalogueFolderName = "Models";
            this.TimeSeriesCatalogueFolderName = "TimeSeries";
            this.TemplatesModelFolderName = "Model";
            this.GdbModelFolderName = "Model.gdb";
            this.GdbSiteFolderName = "Urban.gdb";
            this.ComputationCatalogueFolderName = "Computations";
            this.TemplatesUnknownFolderName = "Unknown";
            this.TemplatesFolderName = "Templates";
            this.UntitledMxdFileName = "untitled.mxd";
            this.MetadataXmlFileName = "metadata.xml";
            this.CalibrationCatalogueName = "Calibration";
        }

        /// <summary>
        /// Uses local time, not UTC, so the stamp depends on the machine's time zone.
        /// </summary>
        public string GetTimeString()
        {
            return DateTime.Now.ToString(DATETIME_STRING_FORMAT);
        }

        [XmlIgnore]
        public string ApplicationTasksFileName { get; private set; }

        [XmlIgnore]
        public string CalibrationCatalogueName { get; private set; }

        [XmlIgnore]
        public string ComputationCatalogueFolderName { get; private set; }

        [XmlIgnore]
        public string DefaultOptionalFolderName { get; private set; }

        [XmlIgnore]
        public string DefaultRasterFolderName { get; private set; }

        [XmlIgnore]
        public string DefaultUrbanFolderName { get; private set; }

        [XmlIgnore]
        public string DefaultUserSettingsFolderName { get; private set; }

        [XmlIgnore]
        public string DiaryTxtFilename { get; private set; }

        [XmlIgnore]
        public string GdbModelFolderName { get; private set; }

        [XmlIgnore]
        public string GdbSiteFolderName { get; private set; }

        [XmlIgnore]
        public string MetadataXmlFileName { get; private set; }

        [XmlIgnore]
        public string ModelCatalogueFolderName { get; private set; }

        [XmlIgnore]
        public string SiteCatalogueFolderName { get; private set; }

        [XmlIgnore]
        public string TemplateUserSettingsFileName { get; private set; }

        [XmlIgnore]
        public string TemplatesFolderName { get; private set; }

        [XmlIgnore]
        public string TemplatesModelFolderName { get; private set; }

        [XmlIgnore]
        public string TemplatesSiteFolderName { get; private set; }

        [XmlIgnore]
        public string TemplatesUnknownFolderName { get; private set; }

        [XmlIgnore]
        public string TemplatesWgsFolderName { get; private set; }

        [XmlIgnore]
        public string TimeSeriesCatalogueFolderName { get; private set; }

        [XmlIgnore]
        public string UntitledMxdFileName { get; private set; }
    }
}
