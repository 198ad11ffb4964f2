/*
 * Top-level container that collects the style settings for every element of the profile under
 * fixed names. LoadContent adds nine children, and the properties read them back by name through
 * GetSetting with a cast to each child's interface. This class sets no defaults itself, so the
 * children keep those from their own InitailizeOwnDefaults. GetTemplate returns an empty container
 * with the same name.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Определяет стили объектов, фигурирующих в продольном профиле.
    /// </summary>
    class FogContentPresentationSettings : FOGSettingContainer, IFogContentPresentationSettings
    {
        #region Константы

        /// <summary>
        /// The constants are protected so derived containers can reuse the same keys. The extent
        /// child is stored under the name "Gabarite".
        /// </summary>
        protected const string EXTENT_SETTING_NAME = "Gabarite";
        protected const string GROUND_LEVEL_SETTING_NAME = "GroundLevel";
        protected const string MANHOLE_SETTING_NAME = "Manhole";
        protected const string PIPE_SETTING_NAME = "Pipe";
        protected const string CROSSING_PIPE_SETTING_NAME = "CrossingPipe";
        protected const string CURVE_LEGEND_SETTING_NAME = "CurveLegend";
        protected const string TABLE_LEGEND_SETTING_NAME = "TableLegend";
        protected const string REFERENCE_HEIGHT_SETTING_NAME = "ReferenceHeight";
        protected const string STRUCTURES_SETTING_NAME = "Structures";

        #endregion

        #region Конструкторы

        public FogContentPresentationSettings(string containerName) : base(containerName)
        {
        }

        #endregion

        #region Свойства класса

        /// <summary>
        /// The getter reads the key from EXTENT_SETTING_NAME, whose value is "Gabarite", so the
        /// property and the stored name match.
        /// </summary>
        public IFOGGabariteSetting Gabarite
        {
            get { return (IFOGGabariteSetting)GetSetting(EXTENT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGGroundLevelSetting GroundLevel
        {
            get { return (IFOGGroundLevelSetting)GetSetting(GROUND_LEVEL_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGManholeSetting Manhole
        {
            get { return (IFOGManholeSetting)GetSetting(MANHOLE_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGPipeSetting Pipe
        {
            get { return (IFOGPipeSetting)GetSetting(PIPE_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGCrossingPipeSetting CrossingPipe
        {
            get { return (IFOGCrossingPipeSetting)GetSetting(CROSSING_PIPE_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGCurveLegendSetting CurveLegend
        {
            get { return (IFOGCurveLegendSetting)GetSetting(CURVE_LEGEND_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGTableLegendSetting TableLegend
        {
            get { return (IFOGTableLegendSetting)GetSetting(TABLE_LEGEND_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// The reference height is a bare FOGLineSetting. No defaults are assigned to it in this
        /// class, so it keeps the line setting's own defaults.
        /// </summary>
        public IFOGLineSetting ReferenceHeightLine
        {
            get { return (IFOGLineSetting)GetSetting(REFERENCE_HEIGHT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Structures is a ProfileStructureSettingSet; its contents are defined by that class, not
        /// here.
        /// </summary>
        public IProfileStructureSettingSet Structures
        {
            get { return (IProfileStructureSettingSet)GetSetting(STRUCTURES_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        #region Методы класса

        /// <summary>
        /// Each child is created with the name its getter uses, so a later GetSetting call with
        /// that constant finds it.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new FOGGabariteSetting(EXTENT_SETTING_NAME));
            AddSetting(new FOGGroundLevelSetting(GROUND_LEVEL_SETTING_NAME));
            AddSetting(new FOGManholeSetting(MANHOLE_SETTING_NAME));
            AddSetting(new FOGPipeSetting(PIPE_SETTING_NAME));
            AddSetting(new FOGCrossingPipeSetting(CROSSING_PIPE_SETTING_NAME));
            AddSetting(new FOGCurveLegendSetting(CURVE_LEGEND_SETTING_NAME));
            AddSetting(new FOGTableLegendSetting(TABLE_LEGEND_SETTING_NAME));
            AddSetting(new FOGLineSetting(REFERENCE_HEIGHT_SETTING_NAME));
            AddSetting(new ProfileStructureSettingSet(STRUCTURES_SETTING_NAME));
        }

        /// <summary>
        /// The new container has only the name; LoadContent has to run on it for the children to
        /// exist.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FogContentPresentationSettings(SettingName);
        }

        #endregion
    }
}
