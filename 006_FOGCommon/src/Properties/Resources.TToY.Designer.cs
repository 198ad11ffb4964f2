// The rest of the Resources class: the keys after TOPOLOGY_* that callers name, which no shipped designer file holds.
namespace FOG.Common.Properties {
    public partial class Resources {
        
        public static string TOTAL_DURATION {
            get {
                return ResourceManager.GetString("TOTAL_DURATION", resourceCulture);
            }
        }
        
        public static string TRUE_TEXT {
            get {
                return ResourceManager.GetString("TRUE_TEXT", resourceCulture);
            }
        }
        
        public static string UDPATE_FIELD_DOMAINS_TASK_NAME {
            get {
                return ResourceManager.GetString("UDPATE_FIELD_DOMAINS_TASK_NAME", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_ADD_PROJECT_TO_RECENT_PROJECTS_LIST {
            get {
                return ResourceManager.GetString("UNABLE_TO_ADD_PROJECT_TO_RECENT_PROJECTS_LIST", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_CONNECT_TO_SERVER_FOLDER {
            get {
                return ResourceManager.GetString("UNABLE_TO_CONNECT_TO_SERVER_FOLDER", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_CREATE_COMPUTATION_FOLDER {
            get {
                return ResourceManager.GetString("UNABLE_TO_CREATE_COMPUTATION_FOLDER", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_CREATE_FOLDER {
            get {
                return ResourceManager.GetString("UNABLE_TO_CREATE_FOLDER", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_CREATE_PROJECT {
            get {
                return ResourceManager.GetString("UNABLE_TO_CREATE_PROJECT", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_CREATE_SITE_FOLDER {
            get {
                return ResourceManager.GetString("UNABLE_TO_CREATE_SITE_FOLDER", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_CREATE_SUBFOLDER {
            get {
                return ResourceManager.GetString("UNABLE_TO_CREATE_SUBFOLDER", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_LOAD_PROJECT {
            get {
                return ResourceManager.GetString("UNABLE_TO_LOAD_PROJECT", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_REMOVE_USER {
            get {
                return ResourceManager.GetString("UNABLE_TO_REMOVE_USER", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_REMOVE_USER_WO_USERNAME {
            get {
                return ResourceManager.GetString("UNABLE_TO_REMOVE_USER_WO_USERNAME", resourceCulture);
            }
        }
        
        public static string UNABLE_TO_UPDATE_DIARY {
            get {
                return ResourceManager.GetString("UNABLE_TO_UPDATE_DIARY", resourceCulture);
            }
        }
        
        public static string UNDO_REDO_CREATE_MANHOLE {
            get {
                return ResourceManager.GetString("UNDO_REDO_CREATE_MANHOLE", resourceCulture);
            }
        }
        
        public static string UNDO_REDO_CREATE_PIPE_NETWORK {
            get {
                return ResourceManager.GetString("UNDO_REDO_CREATE_PIPE_NETWORK", resourceCulture);
            }
        }
        
        public static string UNDO_REDO_DATA_IMPORTING {
            get {
                return ResourceManager.GetString("UNDO_REDO_DATA_IMPORTING", resourceCulture);
            }
        }
        
        public static string UNDO_REDO_INITIALIZING_PROJECT_DEFAULTS {
            get {
                return ResourceManager.GetString("UNDO_REDO_INITIALIZING_PROJECT_DEFAULTS", resourceCulture);
            }
        }
        
        public static string UNDO_REDO_OBJECT_INFO_TAB {
            get {
                return ResourceManager.GetString("UNDO_REDO_OBJECT_INFO_TAB", resourceCulture);
            }
        }
        
        public static string UNDO_REDO_PARAMETERS_DIALOG_FORM {
            get {
                return ResourceManager.GetString("UNDO_REDO_PARAMETERS_DIALOG_FORM", resourceCulture);
            }
        }
        
        public static string UNDO_REDO_TABULAR_DATA_UPDATING {
            get {
                return ResourceManager.GetString("UNDO_REDO_TABULAR_DATA_UPDATING", resourceCulture);
            }
        }
        
        public static string UNDO_REDO_TIME_SERIES_UPDATING {
            get {
                return ResourceManager.GetString("UNDO_REDO_TIME_SERIES_UPDATING", resourceCulture);
            }
        }
        
        public static string UNIT_CBM_S {
            get {
                return ResourceManager.GetString("UNIT_CBM_S", resourceCulture);
            }
        }
        
        public static string UNIT_L_S {
            get {
                return ResourceManager.GetString("UNIT_L_S", resourceCulture);
            }
        }
        
        public static string UNIT_M {
            get {
                return ResourceManager.GetString("UNIT_M", resourceCulture);
            }
        }
        
        public static string UNIT_M3 {
            get {
                return ResourceManager.GetString("UNIT_M3", resourceCulture);
            }
        }
        
        public static string UNIT_MM {
            get {
                return ResourceManager.GetString("UNIT_MM", resourceCulture);
            }
        }
        
        public static string UNIT_MWC {
            get {
                return ResourceManager.GetString("UNIT_MWC", resourceCulture);
            }
        }
        
        public static string UNIT_M_KM {
            get {
                return ResourceManager.GetString("UNIT_M_KM", resourceCulture);
            }
        }
        
        public static string UNIT_M_NN {
            get {
                return ResourceManager.GetString("UNIT_M_NN", resourceCulture);
            }
        }
        
        public static string UNIT_M_S {
            get {
                return ResourceManager.GetString("UNIT_M_S", resourceCulture);
            }
        }
        
        public static string UNIT_NO {
            get {
                return ResourceManager.GetString("UNIT_NO", resourceCulture);
            }
        }
        
        public static string UNIT_PERCENT {
            get {
                return ResourceManager.GetString("UNIT_PERCENT", resourceCulture);
            }
        }
        
        public static string UNIT_PROMILLE {
            get {
                return ResourceManager.GetString("UNIT_PROMILLE", resourceCulture);
            }
        }
        
        public static string UNKNOWN_ENGINE_TYPE_IN_METADATA {
            get {
                return ResourceManager.GetString("UNKNOWN_ENGINE_TYPE_IN_METADATA", resourceCulture);
            }
        }
        
        public static string UNKNOWN_ERROR {
            get {
                return ResourceManager.GetString("UNKNOWN_ERROR", resourceCulture);
            }
        }
        
        public static string UNKNOWN_ERROR_COPYING_FILES {
            get {
                return ResourceManager.GetString("UNKNOWN_ERROR_COPYING_FILES", resourceCulture);
            }
        }
        
        public static string UNKNOWN_ID {
            get {
                return ResourceManager.GetString("UNKNOWN_ID", resourceCulture);
            }
        }
        
        public static string UNSPECIFIED_BRACED {
            get {
                return ResourceManager.GetString("UNSPECIFIED_BRACED", resourceCulture);
            }
        }
        
        public static string UPDATE_ATTRIBUTE_INDICES_TASK_NAME {
            get {
                return ResourceManager.GetString("UPDATE_ATTRIBUTE_INDICES_TASK_NAME", resourceCulture);
            }
        }
        
        public static string UPDATE_CURRENT_RESULTS {
            get {
                return ResourceManager.GetString("UPDATE_CURRENT_RESULTS", resourceCulture);
            }
        }
        
        public static string UPDATE_DATASETS_AND_FIELDS_TASK_NAME {
            get {
                return ResourceManager.GetString("UPDATE_DATASETS_AND_FIELDS_TASK_NAME", resourceCulture);
            }
        }
        
        public static string UPDATE_EXISITNG_OBJECTS {
            get {
                return ResourceManager.GetString("UPDATE_EXISITNG_OBJECTS", resourceCulture);
            }
        }
        
        public static string UPDATE_IS_INITIALIZED_STATUS_TASK {
            get {
                return ResourceManager.GetString("UPDATE_IS_INITIALIZED_STATUS_TASK", resourceCulture);
            }
        }
        
        public static string UPDATE_PROJECT_VERSION_TASK_NAME {
            get {
                return ResourceManager.GetString("UPDATE_PROJECT_VERSION_TASK_NAME", resourceCulture);
            }
        }
        
        public static string UPDATE_TABULAR_DATA_COORDINATE_SYSTEM_TASK_NAME {
            get {
                return ResourceManager.GetString("UPDATE_TABULAR_DATA_COORDINATE_SYSTEM_TASK_NAME", resourceCulture);
            }
        }
        
        public static string UPLOADING {
            get {
                return ResourceManager.GetString("UPLOADING", resourceCulture);
            }
        }
        
        public static string USER_CANCELED {
            get {
                return ResourceManager.GetString("USER_CANCELED", resourceCulture);
            }
        }
        
        public static string USE_MAP_PROJECTION_AS_DISTANCE_TASK_NAME {
            get {
                return ResourceManager.GetString("USE_MAP_PROJECTION_AS_DISTANCE_TASK_NAME", resourceCulture);
            }
        }
        
        public static string VALIDATE_AND_REPAIR_GEOMTRY_VIA_TOOLBOX {
            get {
                return ResourceManager.GetString("VALIDATE_AND_REPAIR_GEOMTRY_VIA_TOOLBOX", resourceCulture);
            }
        }
        
        public static string WANT_TO_PROCEED_WITHOUT_PROFILE_ELEMENT_IN_LAYOUT {
            get {
                return ResourceManager.GetString("WANT_TO_PROCEED_WITHOUT_PROFILE_ELEMENT_IN_LAYOUT", resourceCulture);
            }
        }
        
        public static string WANT_TO_SEE_GENERATED_TS_IN_VIEWER {
            get {
                return ResourceManager.GetString("WANT_TO_SEE_GENERATED_TS_IN_VIEWER", resourceCulture);
            }
        }
        
        public static string WARNINGS_QUESTION_FOGOBJECT_VALIDATION {
            get {
                return ResourceManager.GetString("WARNINGS_QUESTION_FOGOBJECT_VALIDATION", resourceCulture);
            }
        }
        
        public static string WARNING_CAPTION {
            get {
                return ResourceManager.GetString("WARNING_CAPTION", resourceCulture);
            }
        }
        
        public static string WARNING_COMMAND_TOP_MANHOLE_TO_GROUND_LEVEL {
            get {
                return ResourceManager.GetString("WARNING_COMMAND_TOP_MANHOLE_TO_GROUND_LEVEL", resourceCulture);
            }
        }
        
        public static string WARNING_INPUT_DISTANCE_MUST_BE_GREATER_THEN_ZERO {
            get {
                return ResourceManager.GetString("WARNING_INPUT_DISTANCE_MUST_BE_GREATER_THEN_ZERO", resourceCulture);
            }
        }
        
        public static string WARNING_NO_TERRAIN_LEVEL_IN_MODEL {
            get {
                return ResourceManager.GetString("WARNING_NO_TERRAIN_LEVEL_IN_MODEL", resourceCulture);
            }
        }
        
        public static string WARNING_VALUE_OF_DISTANCE_MUST_BE_SPECIFIED {
            get {
                return ResourceManager.GetString("WARNING_VALUE_OF_DISTANCE_MUST_BE_SPECIFIED", resourceCulture);
            }
        }
        
        public static string WORKSPACE_FOLDER_MUST_EXIST {
            get {
                return ResourceManager.GetString("WORKSPACE_FOLDER_MUST_EXIST", resourceCulture);
            }
        }
        
        public static string WORKSPACE_FOLDER_MUST_HAVE_WRITE_PERMISSIONS {
            get {
                return ResourceManager.GetString("WORKSPACE_FOLDER_MUST_HAVE_WRITE_PERMISSIONS", resourceCulture);
            }
        }
        
        public static string WRONG_CHAR_TEXT {
            get {
                return ResourceManager.GetString("WRONG_CHAR_TEXT", resourceCulture);
            }
        }
        
        public static string YOU_CANT_DELETE_PROJECT_TRY_REOPEN {
            get {
                return ResourceManager.GetString("YOU_CANT_DELETE_PROJECT_TRY_REOPEN", resourceCulture);
            }
        }
        
        public static string YOU_CANT_REMOVE_CURRENT_PROJECT {
            get {
                return ResourceManager.GetString("YOU_CANT_REMOVE_CURRENT_PROJECT", resourceCulture);
            }
        }
        
        public static string YOU_SHOULD_SELECT_SOME_ITEM {
            get {
                return ResourceManager.GetString("YOU_SHOULD_SELECT_SOME_ITEM", resourceCulture);
            }
        }
    }
}
