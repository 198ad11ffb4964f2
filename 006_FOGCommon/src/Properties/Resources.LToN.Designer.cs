namespace FOG.Common.Properties
{
    public partial class Resources {
        
        public static string LAYER_NAME_POINT_SOURCE {
            get {
                return ResourceManager.GetString("LAYER_NAME_POINT_SOURCE", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_PUMP {
            get {
                return ResourceManager.GetString("LAYER_NAME_PUMP", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_QCONTROLLER {
            get {
                return ResourceManager.GetString("LAYER_NAME_QCONTROLLER", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_RAINGAUGE {
            get {
                return ResourceManager.GetString("LAYER_NAME_RAINGAUGE", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_RAINGAUGE_ASSIGNMENT {
            get {
                return ResourceManager.GetString("LAYER_NAME_RAINGAUGE_ASSIGNMENT", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_REPORT_CURVES {
            get {
                return ResourceManager.GetString("LAYER_NAME_REPORT_CURVES", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_REPORT_DIAGRAMS {
            get {
                return ResourceManager.GetString("LAYER_NAME_REPORT_DIAGRAMS", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_ROAD {
            get {
                return ResourceManager.GetString("LAYER_NAME_ROAD", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_SETTLEMENT_TYPE {
            get {
                return ResourceManager.GetString("LAYER_NAME_SETTLEMENT_TYPE", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_THROTTLE {
            get {
                return ResourceManager.GetString("LAYER_NAME_THROTTLE", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_VALVE {
            get {
                return ResourceManager.GetString("LAYER_NAME_VALVE", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_WATER {
            get {
                return ResourceManager.GetString("LAYER_NAME_WATER", resourceCulture);
            }
        }
        
        public static string LAYER_NAME_WEIR {
            get {
                return ResourceManager.GetString("LAYER_NAME_WEIR", resourceCulture);
            }
        }
        
        public static string LICENCE_IS_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("LICENCE_IS_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        public static string LICENSE_INITIALIZATION_EXCEPTION {
            get {
                return ResourceManager.GetString("LICENSE_INITIALIZATION_EXCEPTION", resourceCulture);
            }
        }
        
        public static string LOADING_PROJECT {
            get {
                return ResourceManager.GetString("LOADING_PROJECT", resourceCulture);
            }
        }
        
        public static string LOADING_RESULTS {
            get {
                return ResourceManager.GetString("LOADING_RESULTS", resourceCulture);
            }
        }
        
        public static string LOCAL_PROJECT_ALREADY_EXISTS {
            get {
                return ResourceManager.GetString("LOCAL_PROJECT_ALREADY_EXISTS", resourceCulture);
            }
        }
        
        public static string LOGIN_CANT_REMOVE_USER {
            get {
                return ResourceManager.GetString("LOGIN_CANT_REMOVE_USER", resourceCulture);
            }
        }
        
        public static string LOGON_DIALOG_TEXT_TEMPLATE {
            get {
                return ResourceManager.GetString("LOGON_DIALOG_TEXT_TEMPLATE", resourceCulture);
            }
        }
        
        public static string LOGON_NO_USERNAME_TO_REMOVE {
            get {
                return ResourceManager.GetString("LOGON_NO_USERNAME_TO_REMOVE", resourceCulture);
            }
        }
        
        public static string LOGON_UNEXPECTED_ERROR {
            get {
                return ResourceManager.GetString("LOGON_UNEXPECTED_ERROR", resourceCulture);
            }
        }
        
        public static string LONGITUDINAL_PROFILE_X_AXIS_MARK {
            get {
                return ResourceManager.GetString("LONGITUDINAL_PROFILE_X_AXIS_MARK", resourceCulture);
            }
        }
        
        public static string LONGITUDINAL_PROFILE_Y_AXIS_MARK {
            get {
                return ResourceManager.GetString("LONGITUDINAL_PROFILE_Y_AXIS_MARK", resourceCulture);
            }
        }
        
        public static string LOWEST_LEVEL_FROM_TERRAIN {
            get {
                return ResourceManager.GetString("LOWEST_LEVEL_FROM_TERRAIN", resourceCulture);
            }
        }
        
        public static string LOWEST_LEVEL_FROM_TOP_LEVEL {
            get {
                return ResourceManager.GetString("LOWEST_LEVEL_FROM_TOP_LEVEL", resourceCulture);
            }
        }
        
        public static string LP_ASSSIGN {
            get {
                return ResourceManager.GetString("LP_ASSSIGN", resourceCulture);
            }
        }
        
        public static string LP_CURVE_ACCUMULATED_LENGTH_AT_MANHOLE {
            get {
                return ResourceManager.GetString("LP_CURVE_ACCUMULATED_LENGTH_AT_MANHOLE", resourceCulture);
            }
        }
        
        public static string LP_CURVE_MANHOLE_BOTTOM {
            get {
                return ResourceManager.GetString("LP_CURVE_MANHOLE_BOTTOM", resourceCulture);
            }
        }
        
        public static string LP_CURVE_MANHOLE_ID {
            get {
                return ResourceManager.GetString("LP_CURVE_MANHOLE_ID", resourceCulture);
            }
        }
        
        public static string LP_CURVE_MANHOLE_TOP {
            get {
                return ResourceManager.GetString("LP_CURVE_MANHOLE_TOP", resourceCulture);
            }
        }
        
        public static string LP_CURVE_PIPE_BOTTOM {
            get {
                return ResourceManager.GetString("LP_CURVE_PIPE_BOTTOM", resourceCulture);
            }
        }
        
        public static string LP_CURVE_PIPE_DIAMETER {
            get {
                return ResourceManager.GetString("LP_CURVE_PIPE_DIAMETER", resourceCulture);
            }
        }
        
        public static string LP_CURVE_PIPE_ID {
            get {
                return ResourceManager.GetString("LP_CURVE_PIPE_ID", resourceCulture);
            }
        }
        
        public static string LP_CURVE_PIPE_LENGTH {
            get {
                return ResourceManager.GetString("LP_CURVE_PIPE_LENGTH", resourceCulture);
            }
        }
        
        public static string LP_CURVE_PIPE_LEVELS {
            get {
                return ResourceManager.GetString("LP_CURVE_PIPE_LEVELS", resourceCulture);
            }
        }
        
        public static string LP_CURVE_PIPE_ROUGHNESS {
            get {
                return ResourceManager.GetString("LP_CURVE_PIPE_ROUGHNESS", resourceCulture);
            }
        }
        
        public static string LP_CURVE_PIPE_SLOPE {
            get {
                return ResourceManager.GetString("LP_CURVE_PIPE_SLOPE", resourceCulture);
            }
        }
        
        public static string LP_CURVE_PIPE_TOP {
            get {
                return ResourceManager.GetString("LP_CURVE_PIPE_TOP", resourceCulture);
            }
        }
        
        public static string LP_CURVE_SURFACE_LEVEL_IN_MANHOLE {
            get {
                return ResourceManager.GetString("LP_CURVE_SURFACE_LEVEL_IN_MANHOLE", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_AVERAGE_DEPTH_BELOW_SURFACE {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_AVERAGE_DEPTH_BELOW_SURFACE", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_DRY_WATER_LEVEL {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_DRY_WATER_LEVEL", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_DRY_WEATHER_FLOW {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_DRY_WEATHER_FLOW", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_DRY_WEATHER_LOWER_JUNCTION {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_DRY_WEATHER_LOWER_JUNCTION", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_DRY_WEATHER_UPPER_JUNCTION {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_DRY_WEATHER_UPPER_JUNCTION", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_DRY_WEATHER_VELOCITY {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_DRY_WEATHER_VELOCITY", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_FLOW_DESIGN_CAPACITY {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_FLOW_DESIGN_CAPACITY", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_MAX_FLOW {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_MAX_FLOW", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION_ABOVE_BOTTOM {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION_ABOVE_BOTTOM", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION_BELOW_SURFACE {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION_BELOW_SURFACE", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION_ABOVE_BOTTOM {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION_ABOVE_BOTTOM", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION_BELOW_SURFACE {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION_BELOW_SURFACE", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_MAX_VELOCITY {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_MAX_VELOCITY", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_MAX_WATER_LEVEL {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_MAX_WATER_LEVEL", resourceCulture);
            }
        }
        
        public static string LP_HE_CURVE_VELOCITY_DESIGN_CAPACITY {
            get {
                return ResourceManager.GetString("LP_HE_CURVE_VELOCITY_DESIGN_CAPACITY", resourceCulture);
            }
        }
        
        public static string LP_INTERPOLATE {
            get {
                return ResourceManager.GetString("LP_INTERPOLATE", resourceCulture);
            }
        }
        
        public static string LP_SETTINGS_CURVE_PLACEHOLDER_TEXT {
            get {
                return ResourceManager.GetString("LP_SETTINGS_CURVE_PLACEHOLDER_TEXT", resourceCulture);
            }
        }
        
        public static string MANHOLE {
            get {
                return ResourceManager.GetString("MANHOLE", resourceCulture);
            }
        }
        
        public static string MANHOLE_BOTTOM_CURVE_NAME {
            get {
                return ResourceManager.GetString("MANHOLE_BOTTOM_CURVE_NAME", resourceCulture);
            }
        }
        
        public static string MANHOLE_ID {
            get {
                return ResourceManager.GetString("MANHOLE_ID", resourceCulture);
            }
        }
        
        public static string MANHOLE_IS_TOO_CLOSE {
            get {
                return ResourceManager.GetString("MANHOLE_IS_TOO_CLOSE", resourceCulture);
            }
        }
        
        public static string MANHOLE_LEVEL_EQUAL_TO_PIPE_LEVEL {
            get {
                return ResourceManager.GetString("MANHOLE_LEVEL_EQUAL_TO_PIPE_LEVEL", resourceCulture);
            }
        }
        
        public static string MANHOLE_PIPE_LEVELS_DAMAGE_BY_INTERPOLATION {
            get {
                return ResourceManager.GetString("MANHOLE_PIPE_LEVELS_DAMAGE_BY_INTERPOLATION", resourceCulture);
            }
        }
        
        public static string MANHOLE_SURFACE_CURVE_NAME {
            get {
                return ResourceManager.GetString("MANHOLE_SURFACE_CURVE_NAME", resourceCulture);
            }
        }
        
        public static string MANHOLE_TOP_CURVE_NAME {
            get {
                return ResourceManager.GetString("MANHOLE_TOP_CURVE_NAME", resourceCulture);
            }
        }
        
        public static string MANHOLES_CONNECTED_TO_SELECTED_PIPES {
            get {
                return ResourceManager.GetString("MANHOLES_CONNECTED_TO_SELECTED_PIPES", resourceCulture);
            }
        }
        
        public static string MANUAL_ASSIGNMENT_CATCHMENT_TO_MANY_CONNECTION_POINTS_TEMPLATE {
            get {
                return ResourceManager.GetString("MANUAL_ASSIGNMENT_CATCHMENT_TO_MANY_CONNECTION_POINTS_TEMPLATE", resourceCulture);
            }
        }
        
        public static string MANUAL_ASSIGNMENT_CATCHMENT_TYPE {
            get {
                return ResourceManager.GetString("MANUAL_ASSIGNMENT_CATCHMENT_TYPE", resourceCulture);
            }
        }
        
        public static string MANUAL_ASSIGNMENT_CONNECTION_POINT_TYPE {
            get {
                return ResourceManager.GetString("MANUAL_ASSIGNMENT_CONNECTION_POINT_TYPE", resourceCulture);
            }
        }
        
        public static string MANUAL_ASSIGNMENT_LOCKED_POSTFIX {
            get {
                return ResourceManager.GetString("MANUAL_ASSIGNMENT_LOCKED_POSTFIX", resourceCulture);
            }
        }
        
        public static string MANUAL_ASSIGNMENT_NO_WARNING {
            get {
                return ResourceManager.GetString("MANUAL_ASSIGNMENT_NO_WARNING", resourceCulture);
            }
        }
        
        public static string MANUAL_ASSIGNMENT_OPERATION {
            get {
                return ResourceManager.GetString("MANUAL_ASSIGNMENT_OPERATION", resourceCulture);
            }
        }
        
        public static string MANUAL_ASSIGNMENT_SAVING_CONFIRMATION_IF_WARNINGS {
            get {
                return ResourceManager.GetString("MANUAL_ASSIGNMENT_SAVING_CONFIRMATION_IF_WARNINGS", resourceCulture);
            }
        }
        
        public static string MAP_DOCUMENT_FILTER {
            get {
                return ResourceManager.GetString("MAP_DOCUMENT_FILTER", resourceCulture);
            }
        }
        
        public static string MAX_WATER_LEVEL {
            get {
                return ResourceManager.GetString("MAX_WATER_LEVEL", resourceCulture);
            }
        }
        
        public static string MAXIMUM_VALUE {
            get {
                return ResourceManager.GetString("MAXIMUM_VALUE", resourceCulture);
            }
        }
        
        public static string MEASURED {
            get {
                return ResourceManager.GetString("MEASURED", resourceCulture);
            }
        }
        
        public static string MENU_STRING {
            get {
                return ResourceManager.GetString("MENU_STRING", resourceCulture);
            }
        }
        
        public static string MESSAGE_CREATING_SUBNETWORKS_LAYERS {
            get {
                return ResourceManager.GetString("MESSAGE_CREATING_SUBNETWORKS_LAYERS", resourceCulture);
            }
        }
        
        public static string MESSAGE_CREATING_SYMBOLOGY_RENDER {
            get {
                return ResourceManager.GetString("MESSAGE_CREATING_SYMBOLOGY_RENDER", resourceCulture);
            }
        }
        
        public static string MESSAGE_CROSS_SECTION_DOES_NOT_CONTAINS_ANY_COORDINATE {
            get {
                return ResourceManager.GetString("MESSAGE_CROSS_SECTION_DOES_NOT_CONTAINS_ANY_COORDINATE", resourceCulture);
            }
        }
        
        public static string MESSAGE_CROSS_SECTION_IS_CORRECT {
            get {
                return ResourceManager.GetString("MESSAGE_CROSS_SECTION_IS_CORRECT", resourceCulture);
            }
        }
        
        public static string MESSAGE_CROSS_SECTION_IS_INCORRECT {
            get {
                return ResourceManager.GetString("MESSAGE_CROSS_SECTION_IS_INCORRECT", resourceCulture);
            }
        }
        
        public static string MESSAGE_ELEMENT_WITH_NAME_PROCESSING_TEMPLATE {
            get {
                return ResourceManager.GetString("MESSAGE_ELEMENT_WITH_NAME_PROCESSING_TEMPLATE", resourceCulture);
            }
        }
        
        public static string MESSAGE_FILE_EXISTS {
            get {
                return ResourceManager.GetString("MESSAGE_FILE_EXISTS", resourceCulture);
            }
        }
        
        public static string MESSAGE_LOOKING_FOR_SINGLE_CONNECTED_NETWORKS {
            get {
                return ResourceManager.GetString("MESSAGE_LOOKING_FOR_SINGLE_CONNECTED_NETWORKS", resourceCulture);
            }
        }
        
        public static string MESSAGE_MANHOLE_PROCESSING {
            get {
                return ResourceManager.GetString("MESSAGE_MANHOLE_PROCESSING", resourceCulture);
            }
        }
        
        public static string MESSAGE_MYPC_AND_EXTERNAL_PATHS_MUST_DIFFER {
            get {
                return ResourceManager.GetString("MESSAGE_MYPC_AND_EXTERNAL_PATHS_MUST_DIFFER", resourceCulture);
            }
        }
        
        public static string MESSAGE_OBJECT_INFO_TAB {
            get {
                return ResourceManager.GetString("MESSAGE_OBJECT_INFO_TAB", resourceCulture);
            }
        }
        
        public static string MESSAGE_OBJECT_INFO_TAB_TITLE {
            get {
                return ResourceManager.GetString("MESSAGE_OBJECT_INFO_TAB_TITLE", resourceCulture);
            }
        }
        
        public static string MESSAGE_PIPE_PROCESSING {
            get {
                return ResourceManager.GetString("MESSAGE_PIPE_PROCESSING", resourceCulture);
            }
        }
        
        public static string MESSAGE_PREPARING {
            get {
                return ResourceManager.GetString("MESSAGE_PREPARING", resourceCulture);
            }
        }
        
        public static string MESSAGE_RESULT_BUILDING {
            get {
                return ResourceManager.GetString("MESSAGE_RESULT_BUILDING", resourceCulture);
            }
        }
        
        public static string MESSAGE_SERVER_AND_EXTERNAL_PATHS_MUST_DIFFER {
            get {
                return ResourceManager.GetString("MESSAGE_SERVER_AND_EXTERNAL_PATHS_MUST_DIFFER", resourceCulture);
            }
        }
        
        public static string MESSAGE_SERVER_AND_MYPC_PATHS_MUST_DIFFER {
            get {
                return ResourceManager.GetString("MESSAGE_SERVER_AND_MYPC_PATHS_MUST_DIFFER", resourceCulture);
            }
        }
        
        public static string MESSAGE_TERRAIN_FOLDER_IS_NOT_SET_QUESTION_TO_SET {
            get {
                return ResourceManager.GetString("MESSAGE_TERRAIN_FOLDER_IS_NOT_SET_QUESTION_TO_SET", resourceCulture);
            }
        }
        
        public static string MESSAGE_TIMER_ELAPSED {
            get {
                return ResourceManager.GetString("MESSAGE_TIMER_ELAPSED", resourceCulture);
            }
        }
        
        public static string METADATA_BASE_GROUP {
            get {
                return ResourceManager.GetString("METADATA_BASE_GROUP", resourceCulture);
            }
        }
        
        public static string METADATA_CANT_LOAD {
            get {
                return ResourceManager.GetString("METADATA_CANT_LOAD", resourceCulture);
            }
        }
        
        public static string METADATA_CATEGORIES_DOMAIN {
            get {
                return ResourceManager.GetString("METADATA_CATEGORIES_DOMAIN", resourceCulture);
            }
        }
        
        public static string METADATA_CATEGORY {
            get {
                return ResourceManager.GetString("METADATA_CATEGORY", resourceCulture);
            }
        }
        
        public static string METADATA_CITY_CATALOGUE {
            get {
                return ResourceManager.GetString("METADATA_CITY_CATALOGUE", resourceCulture);
            }
        }
        
        public static string METADATA_COMPUTATION_CATALOGUE {
            get {
                return ResourceManager.GetString("METADATA_COMPUTATION_CATALOGUE", resourceCulture);
            }
        }
        
        public static string METADATA_COMPUTATION_CATALOGUE_NAME {
            get {
                return ResourceManager.GetString("METADATA_COMPUTATION_CATALOGUE_NAME", resourceCulture);
            }
        }
        
        public static string METADATA_COMPUTATION_FOLDER_NAME {
            get {
                return ResourceManager.GetString("METADATA_COMPUTATION_FOLDER_NAME", resourceCulture);
            }
        }
        
        public static string METADATA_COMPUTATION_PATH {
            get {
                return ResourceManager.GetString("METADATA_COMPUTATION_PATH", resourceCulture);
            }
        }
        
        public static string METADATA_COMPUTATION_STORE {
            get {
                return ResourceManager.GetString("METADATA_COMPUTATION_STORE", resourceCulture);
            }
        }
        
        public static string METADATA_COMPUTATION_SUB_CATALOGUE {
            get {
                return ResourceManager.GetString("METADATA_COMPUTATION_SUB_CATALOGUE", resourceCulture);
            }
        }
        
        public static string METADATA_DESCRIPTION {
            get {
                return ResourceManager.GetString("METADATA_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string METADATA_ENGINE {
            get {
                return ResourceManager.GetString("METADATA_ENGINE", resourceCulture);
            }
        }
        
        public static string METADATA_FOG_VERSION {
            get {
                return ResourceManager.GetString("METADATA_FOG_VERSION", resourceCulture);
            }
        }
        
        public static string METADATA_INITIALIZED {
            get {
                return ResourceManager.GetString("METADATA_INITIALIZED", resourceCulture);
            }
        }
        
        public static string METADATA_LAST_DOWNLOAD {
            get {
                return ResourceManager.GetString("METADATA_LAST_DOWNLOAD", resourceCulture);
            }
        }
        
        public static string METADATA_LAST_MODIFIED {
            get {
                return ResourceManager.GetString("METADATA_LAST_MODIFIED", resourceCulture);
            }
        }
        
        public static string METADATA_LAST_UPLOAD {
            get {
                return ResourceManager.GetString("METADATA_LAST_UPLOAD", resourceCulture);
            }
        }
        
        public static string METADATA_LAST_USER {
            get {
                return ResourceManager.GetString("METADATA_LAST_USER", resourceCulture);
            }
        }
        
        public static string METADATA_MAP_SPATIAL_REFERENCE_CODE {
            get {
                return ResourceManager.GetString("METADATA_MAP_SPATIAL_REFERENCE_CODE", resourceCulture);
            }
        }
        
        public static string METADATA_MODEL_CATALOGUE {
            get {
                return ResourceManager.GetString("METADATA_MODEL_CATALOGUE", resourceCulture);
            }
        }
        
        public static string METADATA_MODEL_FOLDER_NAME {
            get {
                return ResourceManager.GetString("METADATA_MODEL_FOLDER_NAME", resourceCulture);
            }
        }
        
        public static string METADATA_MODEL_PATH {
            get {
                return ResourceManager.GetString("METADATA_MODEL_PATH", resourceCulture);
            }
        }
        
        public static string METADATA_MODEL_TYPE {
            get {
                return ResourceManager.GetString("METADATA_MODEL_TYPE", resourceCulture);
            }
        }
        
        public static string METADATA_MODEL_TYPE_DOMAIN {
            get {
                return ResourceManager.GetString("METADATA_MODEL_TYPE_DOMAIN", resourceCulture);
            }
        }
        
        public static string METADATA_NAME {
            get {
                return ResourceManager.GetString("METADATA_NAME", resourceCulture);
            }
        }
        
        public static string METADATA_NETWORK_TYPE {
            get {
                return ResourceManager.GetString("METADATA_NETWORK_TYPE", resourceCulture);
            }
        }
        
        public static string METADATA_NETWORK_TYPE_DOMAIN {
            get {
                return ResourceManager.GetString("METADATA_NETWORK_TYPE_DOMAIN", resourceCulture);
            }
        }
        
        public static string METADATA_PREFIX {
            get {
                return ResourceManager.GetString("METADATA_PREFIX", resourceCulture);
            }
        }
        
        public static string METADATA_PROJECT_ID {
            get {
                return ResourceManager.GetString("METADATA_PROJECT_ID", resourceCulture);
            }
        }
        
        public static string METADATA_RASTER_DATASET_NAME {
            get {
                return ResourceManager.GetString("METADATA_RASTER_DATASET_NAME", resourceCulture);
            }
        }
        
        public static string METADATA_RASTER_WORKSPACE_PATH {
            get {
                return ResourceManager.GetString("METADATA_RASTER_WORKSPACE_PATH", resourceCulture);
            }
        }
        
        public static string METADATA_SCELETON_DOMAIN {
            get {
                return ResourceManager.GetString("METADATA_SCELETON_DOMAIN", resourceCulture);
            }
        }
        
        public static string METADATA_SCENARIO_GROUP {
            get {
                return ResourceManager.GetString("METADATA_SCENARIO_GROUP", resourceCulture);
            }
        }
        
        public static string METADATA_SITE_CATALOGUE {
            get {
                return ResourceManager.GetString("METADATA_SITE_CATALOGUE", resourceCulture);
            }
        }
        
        public static string METADATA_SITE_CATALOGUE_NAME {
            get {
                return ResourceManager.GetString("METADATA_SITE_CATALOGUE_NAME", resourceCulture);
            }
        }
        
        public static string METADATA_SITE_FOLDER_NAME {
            get {
                return ResourceManager.GetString("METADATA_SITE_FOLDER_NAME", resourceCulture);
            }
        }
        
        public static string METADATA_SITE_PATH {
            get {
                return ResourceManager.GetString("METADATA_SITE_PATH", resourceCulture);
            }
        }
        
        public static string METADATA_SITE_STORE {
            get {
                return ResourceManager.GetString("METADATA_SITE_STORE", resourceCulture);
            }
        }
        
        public static string METADATA_SITE_SUB_CATALOGUE {
            get {
                return ResourceManager.GetString("METADATA_SITE_SUB_CATALOGUE", resourceCulture);
            }
        }
        
        public static string METADATA_SKELETON {
            get {
                return ResourceManager.GetString("METADATA_SKELETON", resourceCulture);
            }
        }
        
        public static string METADATA_STORE_DOMAIN {
            get {
                return ResourceManager.GetString("METADATA_STORE_DOMAIN", resourceCulture);
            }
        }
        
        public static string METADATA_VERSION {
            get {
                return ResourceManager.GetString("METADATA_VERSION", resourceCulture);
            }
        }
        
        public static string METADATA_VERSION_TYPE_COPY {
            get {
                return ResourceManager.GetString("METADATA_VERSION_TYPE_COPY", resourceCulture);
            }
        }
        
        public static string METADATA_VERSION_TYPE_MASTER {
            get {
                return ResourceManager.GetString("METADATA_VERSION_TYPE_MASTER", resourceCulture);
            }
        }
        
        public static string MEX_FILES_FILTER_NAME {
            get {
                return ResourceManager.GetString("MEX_FILES_FILTER_NAME", resourceCulture);
            }
        }
        
        public static string MINIMUM_VALUE {
            get {
                return ResourceManager.GetString("MINIMUM_VALUE", resourceCulture);
            }
        }
        
        public static string MISISNG_MANHOLES_REPORT_TEMPLATE {
            get {
                return ResourceManager.GetString("MISISNG_MANHOLES_REPORT_TEMPLATE", resourceCulture);
            }
        }
        
        public static string MISSING_WORKSPACE_FOLDER {
            get {
                return ResourceManager.GetString("MISSING_WORKSPACE_FOLDER", resourceCulture);
            }
        }
        
        public static string MODEL_FILES {
            get {
                return ResourceManager.GetString("MODEL_FILES", resourceCulture);
            }
        }
        
        public static string MODEL_WITH_THIS_NAME_EXISTS {
            get {
                return ResourceManager.GetString("MODEL_WITH_THIS_NAME_EXISTS", resourceCulture);
            }
        }
        
        public static string MODEL_WS_EDITING_MUST_BE_CLOSED {
            get {
                return ResourceManager.GetString("MODEL_WS_EDITING_MUST_BE_CLOSED", resourceCulture);
            }
        }
        
        public static string MORE_THAN_ONE_MANHOLE_IS_SELECTED {
            get {
                return ResourceManager.GetString("MORE_THAN_ONE_MANHOLE_IS_SELECTED", resourceCulture);
            }
        }
        
        public static string MOUSE {
            get {
                return ResourceManager.GetString("MOUSE", resourceCulture);
            }
        }
        
        public static string MOUSE_CURRENT_LEVEL {
            get {
                return ResourceManager.GetString("MOUSE_CURRENT_LEVEL", resourceCulture);
            }
        }
        
        public static string MY_PC_FOLDER {
            get {
                return ResourceManager.GetString("MY_PC_FOLDER", resourceCulture);
            }
        }
        
        public static string N_FEATURES_FOUND_TEMPLATE {
            get {
                return ResourceManager.GetString("N_FEATURES_FOUND_TEMPLATE", resourceCulture);
            }
        }
        
        public static string NA {
            get {
                return ResourceManager.GetString("NA", resourceCulture);
            }
        }
        
        public static string NET_4_0_FULL_IS_REQUIRED {
            get {
                return ResourceManager.GetString("NET_4_0_FULL_IS_REQUIRED", resourceCulture);
            }
        }
        
        public static string NETWORK_ERROR_CHECKING {
            get {
                return ResourceManager.GetString("NETWORK_ERROR_CHECKING", resourceCulture);
            }
        }
        
        public static string NETWORK_ERROR_CHECKING_MANHOLES_MISSING_PIPES {
            get {
                return ResourceManager.GetString("NETWORK_ERROR_CHECKING_MANHOLES_MISSING_PIPES", resourceCulture);
            }
        }
        
        public static string NETWORK_ERROR_CHECKING_NOT_CONNECTED_NETWORK_LAYER_NAME {
            get {
                return ResourceManager.GetString("NETWORK_ERROR_CHECKING_NOT_CONNECTED_NETWORK_LAYER_NAME", resourceCulture);
            }
        }
        
        public static string NETWORK_ERROR_CHECKING_NOT_CONNECTED_NETWORK_TITLE {
            get {
                return ResourceManager.GetString("NETWORK_ERROR_CHECKING_NOT_CONNECTED_NETWORK_TITLE", resourceCulture);
            }
        }
        
        public static string NETWORK_ERROR_CHECKING_NOT_UNIQUE_GLOBAL_IDS {
            get {
                return ResourceManager.GetString("NETWORK_ERROR_CHECKING_NOT_UNIQUE_GLOBAL_IDS", resourceCulture);
            }
        }
        
        public static string NETWORK_ERROR_CHECKING_NOT_UNIQUE_LOCAL_IDS {
            get {
                return ResourceManager.GetString("NETWORK_ERROR_CHECKING_NOT_UNIQUE_LOCAL_IDS", resourceCulture);
            }
        }
    }
}
