/*
 * Settings tree for the longitudinal profile work area, exposed through both the work area and the
 * layout interfaces. LoadContent creates every child under a fixed key: the area, both axes,
 * background, draw area, legends, table, content presentation, the zoom and manual extent values,
 * and four layout values. Each property reads or replaces the child under its key, and
 * InitailizeOwnDefaults then sets default values for the zoom and layout entries. Both steps run
 * from the BaseSetting constructor, so every property is non-null once construction ends, unless a
 * child is later removed or replaced.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal sealed class ProfileWorkAreaSetting : FOGSettingContainer, IProfileWorkAreaSetting, IProfileLayoutWorkAreaSettings
    {
        #region Const fields

        //constant parameter names
        private const string AREA_SETTING_NAME = "Area";
        /// <summary>
        /// Each key is also the child's SettingName, so it forms the last segment of the child's
        /// FullName. Keys must stay distinct, because AddSetting lets a later child replace an
        /// earlier one with the same name.
        /// </summary>
        private const string AXIS_X_SETTING_NAME = "AxisX";
        private const string AXIS_Y_SETTING_NAME = "AxisY";
        private const string BACKGROUND_AREA_SETTING_NAME = "BackgroundArea";
        private const string DRAW_AREA_SETTING_NAME = "DrawArea";
        private const string LEGEND_AREA_SETTING_NAME = "LegendArea";
        private const string CURVE_LEGEND_AREA_SETTING_NAME = "CurveLegendArea";
        private const string TABLE_AREA_SETTING_NAME = "TableArea";
        //простой, без карр. геометрии лонг. профиль имя настроек на запросы в этом случае хранятся как строки
        private const string CONSTRUCT_DATA_SET_SETTING_NAME = "ConstructDataSet";
        private const string IS_ZOOM_FULL_EXTENT_BY_X_SETTING_NAME = "IsZoomFullExtentByX";
        private const string IS_ZOOM_FULL_EXTENT_BY_Y_SETTING_NAME = "IsZoomFullExtentByY";
        private const string IS_ZOOM_NO_VALUE_IN_FULL_EXTENT_SETTING_NAME = "IsZoomNoValueInFullExtent";
        private const string IS_ZOOM_OVER_HEIGHT_FACTOR_SETTING_NAME = "IsZoomOverHeightFactor";
        /// <summary>
        /// The constant's name lacks the word Zoom, but the stored key is
        /// ValueZoomOverHeightFactor, the same as the property that reads it.
        /// </summary>
        private const string VALUE_OVER_HEIGHT_FACTOR_SETTING_NAME = "ValueZoomOverHeightFactor";
        private const string IS_MANUAL_EXTENT_SETTING_NAME = "IsManualExtent";
        private const string MANUAL_EXTENT_MAX_X_SETTING_NAME = "ManualExtentMaxX";
        private const string MANUAL_EXTENT_MAX_Y_SETTING_NAME = "ManualExtentMaxY";
        private const string MANUAL_EXTENT_MIN_X_SETTING_NAME = "ManualExtentMinX";
        private const string MANUAL_EXTENT_MIN_Y_SETTING_NAME = "ManualExtentMinY";
        //for layout
        private const string LAYOUT_USE_MAP_PROFILE_DATA = "Layout_UseMapProfileData";
        /// <summary>
        /// These four keys carry a Layout_ prefix, which keeps them apart from the work-area keys
        /// in the same dictionary; the properties that read them drop the prefix.
        /// </summary>
        private const string LAYOUT_USE_MAP_PROFILE_EXTENT = "Layout_UseMapProfileExtent";
        private const string LAYOUT_USE_X_AXIS_SCALE = "Layout_UseXAxisScale";
        private const string LAYOUT_X_AXIS_SCALE = "Layout_XAxisScale";

        #endregion

        #region constructor
        
        public ProfileWorkAreaSetting(string settingName)
            : base(settingName)
        {
        }

        #endregion

        #region IProfileWorkAreaSetting Members

        /// <summary>
        /// Like every property here, the setter passes value to AddSetting, which stores it under
        /// value's own SettingName and reparents it. The getter sees it only if that name equals
        /// the key, and the cast throws InvalidCastException if a child of another type sits under
        /// the key.
        /// </summary>
        public IFOGAreaSetting Area
        {
            get { return (IFOGAreaSetting)GetSetting(AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IAxisAreaSetting AxisX
        {
            get { return (IAxisAreaSetting)GetSetting(AXIS_X_SETTING_NAME); }
            set { AddSetting(value);}
        }

        public IAxisAreaSetting AxisY
        {
            get { return (IAxisAreaSetting)GetSetting(AXIS_Y_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IBackgroundAreaSetting BackgroundArea
        {
            get { return (IBackgroundAreaSetting)GetSetting(BACKGROUND_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IProfileDrawAreaSetting DrawArea
        {
            get { return (IProfileDrawAreaSetting)GetSetting(DRAW_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IProfileLegendAreaSetting LegendArea
        {
            get { return (IProfileLegendAreaSetting)GetSetting(LEGEND_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IProfileCurveLegendAreaSetting CurveLegendArea
        {
            get { return (IProfileCurveLegendAreaSetting)GetSetting(CURVE_LEGEND_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public ITableAreaSetting TableArea
        {
            get { return (ITableAreaSetting) GetSetting(TABLE_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Reads the child stored under ConstructDataSet, which LoadContent fills with a
        /// FogContentPresentationSettings.
        /// </summary>
        public IFogContentPresentationSettings ContentPresentationSettings
        {
            get { return (IFogContentPresentationSettings) GetSetting(CONSTRUCT_DATA_SET_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting IsZoomFullExtentByX
        {
            get { return (IFOGBoolSetting)GetSetting(IS_ZOOM_FULL_EXTENT_BY_X_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting IsZoomFullExtentByY
        {
            get { return (IFOGBoolSetting)GetSetting(IS_ZOOM_FULL_EXTENT_BY_Y_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting IsZoomNoValueInFullExtent
        {
            get { return (IFOGBoolSetting)GetSetting(IS_ZOOM_NO_VALUE_IN_FULL_EXTENT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting IsZoomOverHeightFactor
        {
            get { return (IFOGBoolSetting)GetSetting(IS_ZOOM_OVER_HEIGHT_FACTOR_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGIntSetting ValueZoomOverHeightFactor
        {
            get { return (IFOGIntSetting)GetSetting(VALUE_OVER_HEIGHT_FACTOR_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Backed by the key IsManualExtent. This flag and the four bounds below get no defaults in
        /// InitailizeOwnDefaults.
        /// </summary>
        public IFOGBoolSetting IsManualExtentSetting
        {
            get { return (IFOGBoolSetting)GetSetting(IS_MANUAL_EXTENT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// MaxX, MaxY, MinX and MinY are independent children; nothing here checks that a minimum
        /// stays below its maximum.
        /// </summary>
        public IFOGFloatSetting ManualExtentMaxX
        {
            get { return (IFOGFloatSetting)GetSetting(MANUAL_EXTENT_MAX_X_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGFloatSetting ManualExtentMaxY
        {
            get { return (IFOGFloatSetting)GetSetting(MANUAL_EXTENT_MAX_Y_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGFloatSetting ManualExtentMinX
        {
            get { return (IFOGFloatSetting)GetSetting(MANUAL_EXTENT_MIN_X_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGFloatSetting ManualExtentMinY
        {
            get { return (IFOGFloatSetting)GetSetting(MANUAL_EXTENT_MIN_Y_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting UseMapProfileData
        {
            get { return (IFOGBoolSetting)GetSetting(LAYOUT_USE_MAP_PROFILE_DATA); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting UseMapProfileExtent
        {
            get { return (IFOGBoolSetting)GetSetting(LAYOUT_USE_MAP_PROFILE_EXTENT); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting UseXAxisScaleToLayout
        {
            get { return (IFOGBoolSetting)GetSetting(LAYOUT_USE_X_AXIS_SCALE); }
            set { AddSetting(value); }
        }

        public IFOGIntSetting XAxisScaleToLayout
        {
            get { return (IFOGIntSetting)GetSetting(LAYOUT_X_AXIS_SCALE); }
            set { AddSetting(value); }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Does not call base.LoadContent, which is empty along this class's chain. Runs inside the
        /// BaseSetting constructor with SettingName already set and ParentName still empty, so each
        /// child's ParentName becomes this setting's own name. For example, with settingName
        /// "WorkArea" the X axis has FullName "WorkArea.AxisX" until the container is attached to a
        /// parent.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new FOGAreaSetting(AREA_SETTING_NAME));
            AddSetting(new AxisAreaSetting(AXIS_X_SETTING_NAME));
            AddSetting(new AxisAreaSetting(AXIS_Y_SETTING_NAME));
            AddSetting(new BackgroundAreaSetting(BACKGROUND_AREA_SETTING_NAME));
            AddSetting(new LPDrawAreaSetting(DRAW_AREA_SETTING_NAME));
            AddSetting(new LPLegendAreaSetting(LEGEND_AREA_SETTING_NAME));
            AddSetting(new LPCurveLegendAreaSetting(CURVE_LEGEND_AREA_SETTING_NAME));
            AddSetting(new TableAreaSetting(TABLE_AREA_SETTING_NAME));
            //простой, без карр. геометрии лонг. профиль имя настроек на запросы в этом случае хранятся как строки
            AddSetting(new FogContentPresentationSettings(CONSTRUCT_DATA_SET_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_ZOOM_FULL_EXTENT_BY_X_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_ZOOM_FULL_EXTENT_BY_Y_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_ZOOM_NO_VALUE_IN_FULL_EXTENT_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_ZOOM_OVER_HEIGHT_FACTOR_SETTING_NAME));
            AddSetting(new FOGIntSetting(VALUE_OVER_HEIGHT_FACTOR_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_MANUAL_EXTENT_SETTING_NAME));
            AddSetting(new FOGFloatSetting(MANUAL_EXTENT_MAX_X_SETTING_NAME));
            AddSetting(new FOGFloatSetting(MANUAL_EXTENT_MIN_X_SETTING_NAME));
            AddSetting(new FOGFloatSetting(MANUAL_EXTENT_MAX_Y_SETTING_NAME));
            AddSetting(new FOGFloatSetting(MANUAL_EXTENT_MIN_Y_SETTING_NAME));

            // Layout
            AddSetting(new FOGBoolSetting(LAYOUT_USE_MAP_PROFILE_DATA));
            AddSetting(new FOGBoolSetting(LAYOUT_USE_MAP_PROFILE_EXTENT));
            AddSetting(new FOGBoolSetting(LAYOUT_USE_X_AXIS_SCALE));
            AddSetting(new FOGIntSetting(LAYOUT_X_AXIS_SCALE));
        }

        /// <summary>
        /// Called from the BaseSetting constructor right after LoadContent, so every property used
        /// here is non-null; InitailizeDefaultsWithChildren also calls it. Only DefaultValue is
        /// changed. This class keeps the inherited empty SetOwnValuesToDefaults, so whether the
        /// children's current values take these defaults is up to the children, for example through
        /// DiscardAllValuesToDefaults. The area, axis, legend, table and content children get no
        /// defaults here.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            IsZoomFullExtentByX.DefaultValue = false;
            IsZoomFullExtentByY.DefaultValue = false;
            IsZoomNoValueInFullExtent.DefaultValue = true;
            IsZoomOverHeightFactor.DefaultValue = false;
            ValueZoomOverHeightFactor.DefaultValue = 10;

            UseMapProfileData.DefaultValue = true;
            UseMapProfileExtent.DefaultValue = false;
            UseXAxisScaleToLayout.DefaultValue = false;
            // По умолчанию масштаб оси 1000 - на 1 метр трассы приходится 1 мм оси.
            XAxisScaleToLayout.DefaultValue = 1000;
        }

        /// <summary>
        /// ParentName is not passed because Copy's AssignTo sets it from the source. The new
        /// instance already holds freshly loaded children with the defaults above. AssignTo copies
        /// the source children's values into them, and FOGSettingContainer.Copy then replaces each
        /// one with a copy of the source child.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new ProfileWorkAreaSetting(SettingName);
        }

        #endregion
    }
}
