namespace FOG.Common.Properties {
    public partial class Resources {
        public static string CURRENT_ASSEMBLY {
            get {
                return ResourceManager.GetString("CURRENT_ASSEMBLY", resourceCulture);
            }
        }
        
        public static string CURRENT_RESULT_WILL_BE_LOADED_IF_AGREE {
            get {
                return ResourceManager.GetString("CURRENT_RESULT_WILL_BE_LOADED_IF_AGREE", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_DEMAND {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_DEMAND", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_FLOW {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_FLOW", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_FRICTION_FACTOR {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_FRICTION_FACTOR", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_HEAD_LOSS {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_HEAD_LOSS", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_PIPE_QUALITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_PIPE_QUALITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_PRESSURE {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_PRESSURE", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_QUALITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_QUALITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_REACTION_RATE {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_REACTION_RATE", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_SETTING {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_SETTING", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_TOTAL_HEAD {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_TOTAL_HEAD", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_AVR_VELOCITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_AVR_VELOCITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_DEMAND {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_DEMAND", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_FLOW {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_FLOW", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_FRICTION_FACTOR {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_FRICTION_FACTOR", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_HEAD_LOSS {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_HEAD_LOSS", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_PIPE_QUALITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_PIPE_QUALITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_PRESSURE {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_PRESSURE", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_QUALITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_QUALITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_REACTION_RATE {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_REACTION_RATE", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_SETTING {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_SETTING", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_TOTAL_HEAD {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_TOTAL_HEAD", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_CUR_VELOCITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_CUR_VELOCITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_DEMAND {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_DEMAND", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_FLOW {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_FLOW", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_FRICTION_FACTOR {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_FRICTION_FACTOR", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_HEAD_LOSS {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_HEAD_LOSS", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_PIPE_QUALITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_PIPE_QUALITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_PRESSURE {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_PRESSURE", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_QUALITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_QUALITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_REACTION_RATE {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_REACTION_RATE", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_SETTING {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_SETTING", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_TOTAL_HEAD {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_TOTAL_HEAD", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MAX_VELOCITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MAX_VELOCITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_DEMAND {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_DEMAND", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_FLOW {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_FLOW", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_FRICTION_FACTOR {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_FRICTION_FACTOR", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_HEAD_LOSS {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_HEAD_LOSS", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_PIPE_QUALITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_PIPE_QUALITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_PRESSURE {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_PRESSURE", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_QUALITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_QUALITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_REACTION_RATE {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_REACTION_RATE", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_SETTING {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_SETTING", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_TOTAL_HEAD {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_TOTAL_HEAD", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_MIN_VELOCITY {
            get {
                return ResourceManager.GetString("CURVE_SETTING_MIN_VELOCITY", resourceCulture);
            }
        }
        
        public static string CURVE_SETTING_STATUS {
            get {
                return ResourceManager.GetString("CURVE_SETTING_STATUS", resourceCulture);
            }
        }
        
        public static string CUT_PROJECT_MISSING_TARGET_PROJECT {
            get {
                return ResourceManager.GetString("CUT_PROJECT_MISSING_TARGET_PROJECT", resourceCulture);
            }
        }
        
        public static string CUT_PROJECT_NETWORK_COPYING_ERROR {
            get {
                return ResourceManager.GetString("CUT_PROJECT_NETWORK_COPYING_ERROR", resourceCulture);
            }
        }
        
        public static string CUT_PROJECT_TABLE_COPYING_ERROR {
            get {
                return ResourceManager.GetString("CUT_PROJECT_TABLE_COPYING_ERROR", resourceCulture);
            }
        }
        
        public static string CUT_PROJECT_TARGET_PROJECT_EQUALS_CURRENT {
            get {
                return ResourceManager.GetString("CUT_PROJECT_TARGET_PROJECT_EQUALS_CURRENT", resourceCulture);
            }
        }
        
        public static string CUT_PROJECT_TO {
            get {
                return ResourceManager.GetString("CUT_PROJECT_TO", resourceCulture);
            }
        }
        
        public static string DATA_IMPORTING_PROGRESS {
            get {
                return ResourceManager.GetString("DATA_IMPORTING_PROGRESS", resourceCulture);
            }
        }
        
        public static string DATABASE_TO_UPDATE_HAS_NO_FEATURE_CLASSES_TEMPLATE {
            get {
                return ResourceManager.GetString("DATABASE_TO_UPDATE_HAS_NO_FEATURE_CLASSES_TEMPLATE", resourceCulture);
            }
        }
        
        public static string DATASETS_WITH_NOT_MAPPED_REQUIRED_FIELDS_WILL_BE_IGNORED {
            get {
                return ResourceManager.GetString("DATASETS_WITH_NOT_MAPPED_REQUIRED_FIELDS_WILL_BE_IGNORED", resourceCulture);
            }
        }
        
        public static string DEFAULT_RESULT_GROUP_LAYER_NAME {
            get {
                return ResourceManager.GetString("DEFAULT_RESULT_GROUP_LAYER_NAME", resourceCulture);
            }
        }
        
        public static string DELETE_NETWORK_FEATURES {
            get {
                return ResourceManager.GetString("DELETE_NETWORK_FEATURES", resourceCulture);
            }
        }
        
        public static string DELETE_RESULTS {
            get {
                return ResourceManager.GetString("DELETE_RESULTS", resourceCulture);
            }
        }
        
        public static string DEMO_VERSION {
            get {
                return ResourceManager.GetString("DEMO_VERSION", resourceCulture);
            }
        }
        
        public static string DEMO_VERSION_FULL_PROHIBITION {
            get {
                return ResourceManager.GetString("DEMO_VERSION_FULL_PROHIBITION", resourceCulture);
            }
        }
        
        public static string DEMO_VERSION_LIMIT_EXCEEDED {
            get {
                return ResourceManager.GetString("DEMO_VERSION_LIMIT_EXCEEDED", resourceCulture);
            }
        }
        
        public static string DEMO_VERSION_TOPOLOGY_EXTERNAL_LAYERS {
            get {
                return ResourceManager.GetString("DEMO_VERSION_TOPOLOGY_EXTERNAL_LAYERS", resourceCulture);
            }
        }
        
        public static string DEMO_VERSION_TOPOLOGY_FEATURE_COUNT_LIMIT {
            get {
                return ResourceManager.GetString("DEMO_VERSION_TOPOLOGY_FEATURE_COUNT_LIMIT", resourceCulture);
            }
        }
        
        public static string DIARY_COMPUTATION {
            get {
                return ResourceManager.GetString("DIARY_COMPUTATION", resourceCulture);
            }
        }
        
        public static string DIARY_GROUPS {
            get {
                return ResourceManager.GetString("DIARY_GROUPS", resourceCulture);
            }
        }
        
        public static string DIARY_INTRO_TEMPLATE {
            get {
                return ResourceManager.GetString("DIARY_INTRO_TEMPLATE", resourceCulture);
            }
        }
        
        public static string DIARY_MODEL {
            get {
                return ResourceManager.GetString("DIARY_MODEL", resourceCulture);
            }
        }
        
        public static string DIARY_NEW_NOTES {
            get {
                return ResourceManager.GetString("DIARY_NEW_NOTES", resourceCulture);
            }
        }
        
        public static string DIARY_PROJECT {
            get {
                return ResourceManager.GetString("DIARY_PROJECT", resourceCulture);
            }
        }
        
        public static string DIARY_SITE {
            get {
                return ResourceManager.GetString("DIARY_SITE", resourceCulture);
            }
        }
        
        public static string DIARY_USER_INFO {
            get {
                return ResourceManager.GetString("DIARY_USER_INFO", resourceCulture);
            }
        }
        
        public static string DIARY_VERSION_INFO {
            get {
                return ResourceManager.GetString("DIARY_VERSION_INFO", resourceCulture);
            }
        }
        
        public static string DIRECTORY_DOES_NOT_EXIST {
            get {
                return ResourceManager.GetString("DIRECTORY_DOES_NOT_EXIST", resourceCulture);
            }
        }
        
        public static string DIRECTORY_DOES_NOT_EXIST_AFTER_BACKUP_TEMPLATE {
            get {
                return ResourceManager.GetString("DIRECTORY_DOES_NOT_EXIST_AFTER_BACKUP_TEMPLATE", resourceCulture);
            }
        }
        
        public static string DIRECTORY_IS_NOT_WORKSPACE_OR_EMPTY {
            get {
                return ResourceManager.GetString("DIRECTORY_IS_NOT_WORKSPACE_OR_EMPTY", resourceCulture);
            }
        }
        
        public static string DISTANCE_MUST_BE_SPECIFIED {
            get {
                return ResourceManager.GetString("DISTANCE_MUST_BE_SPECIFIED", resourceCulture);
            }
        }
        
        public static string DO_YOU_WANT_START_EDITING_NOW {
            get {
                return ResourceManager.GetString("DO_YOU_WANT_START_EDITING_NOW", resourceCulture);
            }
        }
        
        public static string DO_YOU_WANT_TO_CREATE_MANHOLE_NEAR_EXISTING {
            get {
                return ResourceManager.GetString("DO_YOU_WANT_TO_CREATE_MANHOLE_NEAR_EXISTING", resourceCulture);
            }
        }
        
        public static string DO_YOU_WANT_TO_OPEN_DOWNLOADED_PROJECT {
            get {
                return ResourceManager.GetString("DO_YOU_WANT_TO_OPEN_DOWNLOADED_PROJECT", resourceCulture);
            }
        }
        
        public static string DO_YOU_WANT_TO_OPEN_PROJECT {
            get {
                return ResourceManager.GetString("DO_YOU_WANT_TO_OPEN_PROJECT", resourceCulture);
            }
        }
        
        public static string DO_YOU_WANT_TO_SAVE_EDITING {
            get {
                return ResourceManager.GetString("DO_YOU_WANT_TO_SAVE_EDITING", resourceCulture);
            }
        }
        
        public static string DO_YOU_WANT_TO_START_LICENSE_MANAGER {
            get {
                return ResourceManager.GetString("DO_YOU_WANT_TO_START_LICENSE_MANAGER", resourceCulture);
            }
        }
        
        public static string DOESNT_EXIST {
            get {
                return ResourceManager.GetString("DOESNT_EXIST", resourceCulture);
            }
        }
        
        public static string DOMAIN_IS_NOT_ACCESSIBLE_TEMPLATE {
            get {
                return ResourceManager.GetString("DOMAIN_IS_NOT_ACCESSIBLE_TEMPLATE", resourceCulture);
            }
        }
        
        public static string DOMAIN_WAS_CONVERTED_TEMPLATE {
            get {
                return ResourceManager.GetString("DOMAIN_WAS_CONVERTED_TEMPLATE", resourceCulture);
            }
        }
        
        public static string DOWNLOAD_PROJECT_FROM_SERVER {
            get {
                return ResourceManager.GetString("DOWNLOAD_PROJECT_FROM_SERVER", resourceCulture);
            }
        }
        
        public static string DOWNLOADING {
            get {
                return ResourceManager.GetString("DOWNLOADING", resourceCulture);
            }
        }
        
        public static string DUPLICATE_MANHOLES {
            get {
                return ResourceManager.GetString("DUPLICATE_MANHOLES", resourceCulture);
            }
        }
        
        public static string EDIT_PROJECT_DIALOG_UNKNOWN_INFO {
            get {
                return ResourceManager.GetString("EDIT_PROJECT_DIALOG_UNKNOWN_INFO", resourceCulture);
            }
        }
        
        public static string EDITING_CAPTION {
            get {
                return ResourceManager.GetString("EDITING_CAPTION", resourceCulture);
            }
        }
        
        public static string EDITING_OF_MISSING_DATASET {
            get {
                return ResourceManager.GetString("EDITING_OF_MISSING_DATASET", resourceCulture);
            }
        }
        
        public static string ELEMENTS_NUMBER {
            get {
                return ResourceManager.GetString("ELEMENTS_NUMBER", resourceCulture);
            }
        }
        
        public static string ELEMENTS_NUMBER_GROUP {
            get {
                return ResourceManager.GetString("ELEMENTS_NUMBER_GROUP", resourceCulture);
            }
        }
        
        public static string EMPTY {
            get {
                return ResourceManager.GetString("EMPTY", resourceCulture);
            }
        }
        
        public static string END_TIME {
            get {
                return ResourceManager.GetString("END_TIME", resourceCulture);
            }
        }
        
        public static string EPANET_E {
            get {
                return ResourceManager.GetString("EPANET_E", resourceCulture);
            }
        }
        
        public static string EPANET_M {
            get {
                return ResourceManager.GetString("EPANET_M", resourceCulture);
            }
        }
        
        public static string ERROR_ABORTS_OPERATION {
            get {
                return ResourceManager.GetString("ERROR_ABORTS_OPERATION", resourceCulture);
            }
        }
        
        public static string ERROR_ADDING_TIME_SERIES {
            get {
                return ResourceManager.GetString("ERROR_ADDING_TIME_SERIES", resourceCulture);
            }
        }
        
        public static string ERROR_ASSIGN_COMMAND_EMPTY_FIELD {
            get {
                return ResourceManager.GetString("ERROR_ASSIGN_COMMAND_EMPTY_FIELD", resourceCulture);
            }
        }
        
        public static string ERROR_ASSIGN_COMMAND_NEGATIVE_VALUE {
            get {
                return ResourceManager.GetString("ERROR_ASSIGN_COMMAND_NEGATIVE_VALUE", resourceCulture);
            }
        }
        
        public static string ERROR_CANNOT_ADD_SELECTION {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_ADD_SELECTION", resourceCulture);
            }
        }
        
        public static string ERROR_CANNOT_APPLY_SELECTION {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_APPLY_SELECTION", resourceCulture);
            }
        }
        
        public static string ERROR_CANNOT_CLEAR_SELECTION_FIELDS {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_CLEAR_SELECTION_FIELDS", resourceCulture);
            }
        }
        
        public static string ERROR_CANNOT_CONVERT_INCORRECT_CROSS_SECTION {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_CONVERT_INCORRECT_CROSS_SECTION", resourceCulture);
            }
        }
        
        public static string ERROR_CANNOT_DELETE_SELECTION {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_DELETE_SELECTION", resourceCulture);
            }
        }
        
        public static string ERROR_CANNOT_REPLACE_SELECTION {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_REPLACE_SELECTION", resourceCulture);
            }
        }
        
        public static string ERROR_CANNOT_WRITE_SELECTION_ID {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_WRITE_SELECTION_ID", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_BATCH_PRINT_LONGITUDINAL_PROFILES {
            get {
                return ResourceManager.GetString("ERROR_CANT_BATCH_PRINT_LONGITUDINAL_PROFILES", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_CLOSE_LP_WINDOW {
            get {
                return ResourceManager.GetString("ERROR_CANT_CLOSE_LP_WINDOW", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_CLOSE_PROJECT {
            get {
                return ResourceManager.GetString("ERROR_CANT_CLOSE_PROJECT", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_CREATE_NEW_PROJECT {
            get {
                return ResourceManager.GetString("ERROR_CANT_CREATE_NEW_PROJECT", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_CUT_PROJECT {
            get {
                return ResourceManager.GetString("ERROR_CANT_CUT_PROJECT", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_DOWNLOAD_PROJECT {
            get {
                return ResourceManager.GetString("ERROR_CANT_DOWNLOAD_PROJECT", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_EXECUTE_UPDATECHECKER {
            get {
                return ResourceManager.GetString("ERROR_CANT_EXECUTE_UPDATECHECKER", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_FIND_CONTENT {
            get {
                return ResourceManager.GetString("ERROR_CANT_FIND_CONTENT", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_FIND_ELEMENT_OF_RESULT {
            get {
                return ResourceManager.GetString("ERROR_CANT_FIND_ELEMENT_OF_RESULT", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_GET_PIPE_BY_FEATURE {
            get {
                return ResourceManager.GetString("ERROR_CANT_GET_PIPE_BY_FEATURE", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_INITIALIZE_CONFIG {
            get {
                return ResourceManager.GetString("ERROR_CANT_INITIALIZE_CONFIG", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_LOAD_LP {
            get {
                return ResourceManager.GetString("ERROR_CANT_LOAD_LP", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_LOAD_LP_TO_VIEW {
            get {
                return ResourceManager.GetString("ERROR_CANT_LOAD_LP_TO_VIEW", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_LOAD_TO_LP {
            get {
                return ResourceManager.GetString("ERROR_CANT_LOAD_TO_LP", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_MAKE_PROJECT_COPY {
            get {
                return ResourceManager.GetString("ERROR_CANT_MAKE_PROJECT_COPY", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_OPEN_PROJECT {
            get {
                return ResourceManager.GetString("ERROR_CANT_OPEN_PROJECT", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_PERFORM_ITERATION_ON_CHANGED_PIPES {
            get {
                return ResourceManager.GetString("ERROR_CANT_PERFORM_ITERATION_ON_CHANGED_PIPES", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_READ_CONFIG_XML {
            get {
                return ResourceManager.GetString("ERROR_CANT_READ_CONFIG_XML", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_STORE_OBJECT {
            get {
                return ResourceManager.GetString("ERROR_CANT_STORE_OBJECT", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_UPDATE_METADATA {
            get {
                return ResourceManager.GetString("ERROR_CANT_UPDATE_METADATA", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_UPDATE_PROJECT {
            get {
                return ResourceManager.GetString("ERROR_CANT_UPDATE_PROJECT", resourceCulture);
            }
        }
        
        public static string ERROR_CANT_UPLOAD_PROJECT {
            get {
                return ResourceManager.GetString("ERROR_CANT_UPLOAD_PROJECT", resourceCulture);
            }
        }
        
        public static string ERROR_CAPTION {
            get {
                return ResourceManager.GetString("ERROR_CAPTION", resourceCulture);
            }
        }
        
        public static string ERROR_CHANGES_CANT_BE_APPLIED_RESTART_EDITING {
            get {
                return ResourceManager.GetString("ERROR_CHANGES_CANT_BE_APPLIED_RESTART_EDITING", resourceCulture);
            }
        }
        
        public static string ERROR_CHECKING_GROUP_NETWORK_STRUCTURE {
            get {
                return ResourceManager.GetString("ERROR_CHECKING_GROUP_NETWORK_STRUCTURE", resourceCulture);
            }
        }
        
        public static string ERROR_CHECKING_READY {
            get {
                return ResourceManager.GetString("ERROR_CHECKING_READY", resourceCulture);
            }
        }
        
        public static string ERROR_CHECKING_READY_WITHOUT_ERRORS {
            get {
                return ResourceManager.GetString("ERROR_CHECKING_READY_WITHOUT_ERRORS", resourceCulture);
            }
        }
        
        public static string ERROR_CLOSE_DOCKABLE_WINDOW_LP {
            get {
                return ResourceManager.GetString("ERROR_CLOSE_DOCKABLE_WINDOW_LP", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_BOTTOM_MANHOLE_TO_GROUND_LEVEL {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_BOTTOM_MANHOLE_TO_GROUND_LEVEL", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_BOTTOM_MANHOLE_TO_PIPES {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_BOTTOM_MANHOLE_TO_PIPES", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_CHANGE_MANHOLE_STATUS {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_CHANGE_MANHOLE_STATUS", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_HIGHT_MANHOLE_BY_BOTTOM {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_HIGHT_MANHOLE_BY_BOTTOM", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_HIGHT_MANHOLE_BY_TOP {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_HIGHT_MANHOLE_BY_TOP", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_INTERPOLATE_BOTTOM_MANHOLE {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_INTERPOLATE_BOTTOM_MANHOLE", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_INTERPOLATE_BOTTOM_PIPE {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_INTERPOLATE_BOTTOM_PIPE", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_INTERPOLATE_TOP_MANHOLE {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_INTERPOLATE_TOP_MANHOLE", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_INTERPOLATE_TOP_PIPE {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_INTERPOLATE_TOP_PIPE", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_PIPES_TO_BOTTOM_MANHOLE {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_PIPES_TO_BOTTOM_MANHOLE", resourceCulture);
            }
        }
        
        public static string ERROR_COMMAND_TOP_MANHOLE_TO_GROUND_LEVEL {
            get {
                return ResourceManager.GetString("ERROR_COMMAND_TOP_MANHOLE_TO_GROUND_LEVEL", resourceCulture);
            }
        }
        
        public static string ERROR_COPYING_PROJECT_FILES {
            get {
                return ResourceManager.GetString("ERROR_COPYING_PROJECT_FILES", resourceCulture);
            }
        }
        
        public static string ERROR_COULD_NOT_FIND_SHAPEFILE {
            get {
                return ResourceManager.GetString("ERROR_COULD_NOT_FIND_SHAPEFILE", resourceCulture);
            }
        }
        
        public static string ERROR_COULD_NOT_LOAD_SHAPEFILE {
            get {
                return ResourceManager.GetString("ERROR_COULD_NOT_LOAD_SHAPEFILE", resourceCulture);
            }
        }
        
        public static string ERROR_COUNT_TEMPLATE {
            get {
                return ResourceManager.GetString("ERROR_COUNT_TEMPLATE", resourceCulture);
            }
        }
        
        public static string ERROR_DELETING_AFTER_CATCHMENTS {
            get {
                return ResourceManager.GetString("ERROR_DELETING_AFTER_CATCHMENTS", resourceCulture);
            }
        }
        
        public static string ERROR_DELETING_AFTER_CONNECTION_POINTS {
            get {
                return ResourceManager.GetString("ERROR_DELETING_AFTER_CONNECTION_POINTS", resourceCulture);
            }
        }
        
        public static string ERROR_DOWNLOADING_FROM_SERVER {
            get {
                return ResourceManager.GetString("ERROR_DOWNLOADING_FROM_SERVER", resourceCulture);
            }
        }
        
        public static string ERROR_FAILED_TO_LOAD_COMMAND {
            get {
                return ResourceManager.GetString("ERROR_FAILED_TO_LOAD_COMMAND", resourceCulture);
            }
        }
        
        public static string ERROR_FEATURE_LAYER_IS_NOT_SELECTABLE_TEMPLATE {
            get {
                return ResourceManager.GetString("ERROR_FEATURE_LAYER_IS_NOT_SELECTABLE_TEMPLATE", resourceCulture);
            }
        }
        
        public static string ERROR_FIELD_HAS_WRONG_TYPE_TEMPLATE {
            get {
                return ResourceManager.GetString("ERROR_FIELD_HAS_WRONG_TYPE_TEMPLATE", resourceCulture);
            }
        }
        
        public static string ERROR_FILE_DOES_NOT_EXIST_TEMPLATE {
            get {
                return ResourceManager.GetString("ERROR_FILE_DOES_NOT_EXIST_TEMPLATE", resourceCulture);
            }
        }
        
        public static string ERROR_FILE_NAME_CONTAINS_UNALLOWABLE_CHARACTERS {
            get {
                return ResourceManager.GetString("ERROR_FILE_NAME_CONTAINS_UNALLOWABLE_CHARACTERS", resourceCulture);
            }
        }
    }
}
