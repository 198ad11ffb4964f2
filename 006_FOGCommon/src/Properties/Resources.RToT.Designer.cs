#pragma warning disable 1591

namespace FOG.Common.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to hE &lt; qDryFull,
        ///&apos;Cannot calculate hE_QDryFull&apos;.
        /// </summary>
        public static string RESULTS_HE_QDRY_QFULL {
            get {
                return ResourceManager.GetString("RESULTS_HE_QDRY_QFULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to hE &lt;Q max/Full,
        ///&apos;Cannot calculate hE_QMax_QFul&apos;.
        /// </summary>
        public static string RESULTS_HE_QMAX_QFULL {
            get {
                return ResourceManager.GetString("RESULTS_HE_QMAX_QFULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height_E-Qdy.mean.
        /// </summary>
        public static string RESULTS_HE_RELATIVE_DRY_WEATHER_WATER_LEVEL_BOTTOM {
            get {
                return ResourceManager.GetString("RESULTS_HE_RELATIVE_DRY_WEATHER_WATER_LEVEL_BOTTOM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height_E-Qdy.mean.cm.
        /// </summary>
        public static string RESULTS_HE_RELATIVE_DRY_WEATHER_WATER_LEVEL_TOP {
            get {
                return ResourceManager.GetString("RESULTS_HE_RELATIVE_DRY_WEATHER_WATER_LEVEL_TOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height_E-Qmax.mean.
        /// </summary>
        public static string RESULTS_HE_RELATIVE_MAX_WATER_LEVEL_BOTTOM {
            get {
                return ResourceManager.GetString("RESULTS_HE_RELATIVE_MAX_WATER_LEVEL_BOTTOM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height_E-Qmax.mean.surface.
        /// </summary>
        public static string RESULTS_HE_RELATIVE_MAX_WATER_LEVEL_SURFACE {
            get {
                return ResourceManager.GetString("RESULTS_HE_RELATIVE_MAX_WATER_LEVEL_SURFACE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height_E-Qmax.mean.cm.
        /// </summary>
        public static string RESULTS_HE_RELATIVE_MAX_WATER_LEVEL_TOP {
            get {
                return ResourceManager.GetString("RESULTS_HE_RELATIVE_MAX_WATER_LEVEL_TOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Runoff.outfall.
        /// </summary>
        public static string RESULTS_HE_RUNOFF_OUTFALL {
            get {
                return ResourceManager.GetString("RESULTS_HE_RUNOFF_OUTFALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stability_index.
        /// </summary>
        public static string RESULTS_HE_STABLITY_INDEX {
            get {
                return ResourceManager.GetString("RESULTS_HE_STABLITY_INDEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string RESULTS_HE_STATUS {
            get {
                return ResourceManager.GetString("RESULTS_HE_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upper_capacity_utilization.
        /// </summary>
        public static string RESULTS_HE_UPPER_CAPACITY_UTILIZATION {
            get {
                return ResourceManager.GetString("RESULTS_HE_UPPER_CAPACITY_UTILIZATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Velocity_design.cm.
        /// </summary>
        public static string RESULTS_HE_VELOCITY_DESIGN {
            get {
                return ResourceManager.GetString("RESULTS_HE_VELOCITY_DESIGN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ROSIE_LOGO {
            get {
                object obj = ResourceManager.GetObject("ROSIE_LOGO", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EPA {0}.
        /// </summary>
        public static string ROSIE_VERSION_TEMPLATE {
            get {
                return ResourceManager.GetString("ROSIE_VERSION_TEMPLATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row does not exist in table.
        /// </summary>
        public static string ROW_DOES_NOT_EXIST_IN_TABLE {
            get {
                return ResourceManager.GetString("ROW_DOES_NOT_EXIST_IN_TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row must be selected for operation.
        /// </summary>
        public static string ROW_MUST_BE_SELECTED_FOR_OPERATION {
            get {
                return ResourceManager.GetString("ROW_MUST_BE_SELECTED_FOR_OPERATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string SAVE_CAPTION {
            get {
                return ResourceManager.GetString("SAVE_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save {0} dataset.
        /// </summary>
        public static string SAVE_DATASET_OPERATION_NAME_TEMPLATE {
            get {
                return ResourceManager.GetString("SAVE_DATASET_OPERATION_NAME_TEMPLATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving...
        /// </summary>
        public static string SAVE_OPERATION {
            get {
                return ResourceManager.GetString("SAVE_OPERATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving.
        /// </summary>
        public static string SAVING {
            get {
                return ResourceManager.GetString("SAVING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select associated feature class.
        /// </summary>
        public static string SELECT_ASSOCIATED_FEATURE_CLASS {
            get {
                return ResourceManager.GetString("SELECT_ASSOCIATED_FEATURE_CLASS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a folder to move ArcGIS for Water Distribution Model to.
        /// </summary>
        public static string SELECT_COMPUTATION_FOLDER {
            get {
                return ResourceManager.GetString("SELECT_COMPUTATION_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select {0} Feature Class.
        /// </summary>
        public static string SELECT_FEATURE_CLASS_TEMPLATE {
            get {
                return ResourceManager.GetString("SELECT_FEATURE_CLASS_TEMPLATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select folder for copy.
        /// </summary>
        public static string SELECT_FOLDER_FOR_COPY {
            get {
                return ResourceManager.GetString("SELECT_FOLDER_FOR_COPY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a folder to move ArcGIS for Water Distribution Model “{0}” to..
        /// </summary>
        public static string SELECT_NEW_PROJECT_FOLDER {
            get {
                return ResourceManager.GetString("SELECT_NEW_PROJECT_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select node that has workspace..
        /// </summary>
        public static string SELECT_NODE_WITH_WORKSPACE {
            get {
                return ResourceManager.GetString("SELECT_NODE_WITH_WORKSPACE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select site folder.
        /// </summary>
        public static string SELECT_SITE_FOLDER {
            get {
                return ResourceManager.GetString("SELECT_SITE_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select / Unselect {0} Feature Class.
        /// </summary>
        public static string SELECT_UNSELECT_FEATURE_CLASS_TEMPLATE {
            get {
                return ResourceManager.GetString("SELECT_UNSELECT_FEATURE_CLASS_TEMPLATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adding...
        /// </summary>
        public static string SELECTION_ADDING {
            get {
                return ResourceManager.GetString("SELECTION_ADDING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Applying...
        /// </summary>
        public static string SELECTION_APPLYING {
            get {
                return ResourceManager.GetString("SELECTION_APPLYING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting...
        /// </summary>
        public static string SELECTION_DELETING {
            get {
                return ResourceManager.GetString("SELECTION_DELETING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selection does not contain all manholes belonging to selected pipes..
        /// </summary>
        public static string SELECTION_DOES_NOT_CONTAIN_ALL_MANHOLES_BELONGING_TO_SELECTED_PIPES {
            get {
                return ResourceManager.GetString("SELECTION_DOES_NOT_CONTAIN_ALL_MANHOLES_BELONGING_TO_SELECTED_PIPES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clearing ID fields...
        /// </summary>
        public static string SELECTION_ID_FIELDS_CLEARING {
            get {
                return ResourceManager.GetString("SELECTION_ID_FIELDS_CLEARING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Writing IDs...
        /// </summary>
        public static string SELECTION_IDS_WRITING {
            get {
                return ResourceManager.GetString("SELECTION_IDS_WRITING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replacing...
        /// </summary>
        public static string SELECTION_REPLACING {
            get {
                return ResourceManager.GetString("SELECTION_REPLACING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Network Element.
        /// </summary>
        public static string SELECTION_TOOL_CAPTION {
            get {
                return ResourceManager.GetString("SELECTION_TOOL_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBREREX.
        /// </summary>
        public static string SELECTION_TOOL_CATEGORY {
            get {
                return ResourceManager.GetString("SELECTION_TOOL_CATEGORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Separate.
        /// </summary>
        public static string SEPARATE {
            get {
                return ResourceManager.GetString("SEPARATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project with this name already exist on server and on local..
        /// </summary>
        public static string SERVER_AND_LOCAL_PROJECTS_WITH_THIS_NAME_EXIST {
            get {
                return ResourceManager.GetString("SERVER_AND_LOCAL_PROJECTS_WITH_THIS_NAME_EXIST", resourceCulture);
            }
        }

        public static string SERVER_CONTAIN_MASTER_VERSION_CONFIRM {
            get {
                return ResourceManager.GetString("SERVER_CONTAIN_MASTER_VERSION_CONFIRM", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server Folder.
        /// </summary>
        public static string SERVER_FOLDER {
            get {
                return ResourceManager.GetString("SERVER_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server is unavailable. Specify path to repository..
        /// </summary>
        public static string SERVER_IS_UNAVAILABLE_SPECIFY_PATH {
            get {
                return ResourceManager.GetString("SERVER_IS_UNAVAILABLE_SPECIFY_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server name already exist. Try to use another name.
        /// </summary>
        public static string SERVER_NAME_EXISTS {
            get {
                return ResourceManager.GetString("SERVER_NAME_EXISTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server repository can&apos;t be converted to local path..
        /// </summary>
        public static string SERVER_REPOSITORY_CANT_CONVERT_TO_LOCAL_PATH {
            get {
                return ResourceManager.GetString("SERVER_REPOSITORY_CANT_CONVERT_TO_LOCAL_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server repository can&apos;t be converted to server path..
        /// </summary>
        public static string SERVER_REPOSITORY_CANT_CONVERT_TO_SERVER_PATH {
            get {
                return ResourceManager.GetString("SERVER_REPOSITORY_CANT_CONVERT_TO_SERVER_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading data from server...
        /// </summary>
        public static string SERVER_REPOSITORY_LOADING_SERVER_SIDE_PROJECTS {
            get {
                return ResourceManager.GetString("SERVER_REPOSITORY_LOADING_SERVER_SIDE_PROJECTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local project missing..
        /// </summary>
        public static string SERVER_REPOSITORY_MISSING_LOCAL_PROJECT {
            get {
                return ResourceManager.GetString("SERVER_REPOSITORY_MISSING_LOCAL_PROJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server project missing..
        /// </summary>
        public static string SERVER_REPOSITORY_MISSING_SERVER_PROJECT {
            get {
                return ResourceManager.GetString("SERVER_REPOSITORY_MISSING_SERVER_PROJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Field Associations.
        /// </summary>
        public static string SET_FIELD_ASSOCIATIONS {
            get {
                return ResourceManager.GetString("SET_FIELD_ASSOCIATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process of setting new extent to map...
        /// </summary>
        public static string SET_MAP_NEW_EXTENT {
            get {
                return ResourceManager.GetString("SET_MAP_NEW_EXTENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify new name for existing section.
        /// </summary>
        public static string SET_NEW_NAME_FOR_EXISTING_SECTION {
            get {
                return ResourceManager.GetString("SET_NEW_NAME_FOR_EXISTING_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify new name for new section.
        /// </summary>
        public static string SET_NEW_NAME_FOR_NEW_SECTION {
            get {
                return ResourceManager.GetString("SET_NEW_NAME_FOR_NEW_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to add items to the list..
        /// </summary>
        public static string SETTING_EDITOR_FAIL {
            get {
                return ResourceManager.GetString("SETTING_EDITOR_FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        public static string SETTINGS_PROJECT {
            get {
                return ResourceManager.GetString("SETTINGS_PROJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        public static string SETTINGS_USER {
            get {
                return ResourceManager.GetString("SETTINGS_USER", resourceCulture);
            }
        }
        
        public static string SITE_DATA_HAS_NOT_BEEN_CREATED {
            get {
                return ResourceManager.GetString("SITE_DATA_HAS_NOT_BEEN_CREATED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Site folder already exists. Specify another folder..
        /// </summary>
        public static string SITE_FOLDER_ALREADY_EXISTS {
            get {
                return ResourceManager.GetString("SITE_FOLDER_ALREADY_EXISTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slope.
        /// </summary>
        public static string SLOPE {
            get {
                return ResourceManager.GetString("SLOPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snapping pipes to manholes...
        /// </summary>
        public static string SNAPPING_PIPES_TO_MAHOLES {
            get {
                return ResourceManager.GetString("SNAPPING_PIPES_TO_MAHOLES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bottom Levels of some manholes are null..
        /// </summary>
        public static string SOME_BOTTOM_LEVELS_ARE_NULL {
            get {
                return ResourceManager.GetString("SOME_BOTTOM_LEVELS_ARE_NULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some fields are not associated..
        /// </summary>
        public static string SOME_FIELDS_ARE_NOT_ASSOCIATED {
            get {
                return ResourceManager.GetString("SOME_FIELDS_ARE_NOT_ASSOCIATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top Levels of some manholes are less than heights..
        /// </summary>
        public static string SOME_MANHOLE_TOP_LEVELS_ARE_LESS_THAN_HEIGHT {
            get {
                return ResourceManager.GetString("SOME_MANHOLE_TOP_LEVELS_ARE_LESS_THAN_HEIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top levels of some manholes are zero..
        /// </summary>
        public static string SOME_MANHOLE_TOP_LEVELS_ARE_ZERO {
            get {
                return ResourceManager.GetString("SOME_MANHOLE_TOP_LEVELS_ARE_ZERO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some required fields are not mapped..
        /// </summary>
        public static string SOME_REQUIRED_FIELDS_ARE_NOT_MAPPED {
            get {
                return ResourceManager.GetString("SOME_REQUIRED_FIELDS_ARE_NOT_MAPPED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top Levels of some manholes are null..
        /// </summary>
        public static string SOME_TOP_LEVELS_ARE_NULL {
            get {
                return ResourceManager.GetString("SOME_TOP_LEVELS_ARE_NULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some warnings are actual before import. Check warnings or override them..
        /// </summary>
        public static string SOME_WARNINGS_ARE_ACTUAL_BEFORE_IMPORT {
            get {
                return ResourceManager.GetString("SOME_WARNINGS_ARE_ACTUAL_BEFORE_IMPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to source dataset contains duplicated IDs for {0} dataset. Duplicated IDs of &quot;{1}&quot; will be replaced with double quotes (&quot;).
        /// </summary>
        public static string SOURCE_DATASET_CONTAINS_DUPLICATED_IDS_TEMPLATE {
            get {
                return ResourceManager.GetString("SOURCE_DATASET_CONTAINS_DUPLICATED_IDS_TEMPLATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spatial Index adjustment.
        /// </summary>
        public static string SPATIAL_INDEX_ADJUSTMENT {
            get {
                return ResourceManager.GetString("SPATIAL_INDEX_ADJUSTMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error during reprojecting features.
        /// </summary>
        public static string SPATIAL_REFERENCE_NODE_REPROJECTING_ISSUE {
            get {
                return ResourceManager.GetString("SPATIAL_REFERENCE_NODE_REPROJECTING_ISSUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specified directory is not raster dataset, please select another directory to import raster data..
        /// </summary>
        public static string SPECIFIED_DIRECTORY_IS_NOT_RASTER_DATASET {
            get {
                return ResourceManager.GetString("SPECIFIED_DIRECTORY_IS_NOT_RASTER_DATASET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify path to ArcGIS for Water Distribution Model:.
        /// </summary>
        public static string SPECIFY_COMPUTATION_PATH {
            get {
                return ResourceManager.GetString("SPECIFY_COMPUTATION_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify new ID..
        /// </summary>
        public static string SPECIFY_NEW_ID {
            get {
                return ResourceManager.GetString("SPECIFY_NEW_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Split Area.
        /// </summary>
        public static string SPLIT_AREA {
            get {
                return ResourceManager.GetString("SPLIT_AREA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Splitting pipe without manholes...
        /// </summary>
        public static string SPLITTING_PIPE_WITHOUT_MANHOLES {
            get {
                return ResourceManager.GetString("SPLITTING_PIPE_WITHOUT_MANHOLES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap STANDARDLOGO {
            get {
                object obj = ResourceManager.GetObject("STANDARDLOGO", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Time.
        /// </summary>
        public static string START_TIME {
            get {
                return ResourceManager.GetString("START_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successful completion with no problems.
        /// </summary>
        public static string STATUS_SECCESS_NO_PROBLEMS {
            get {
                return ResourceManager.GetString("STATUS_SECCESS_NO_PROBLEMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successful completion with warnings.
        /// </summary>
        public static string STATUS_SECCESS_WITH_WARNINGS {
            get {
                return ResourceManager.GetString("STATUS_SECCESS_WITH_WARNINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storm.
        /// </summary>
        public static string STORM {
            get {
                return ResourceManager.GetString("STORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to String.
        /// </summary>
        public static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Structured elements connected to manholes are out of range in {0}..
        /// </summary>
        public static string STRUCTURED_ELEMENTS_CONNECTED_TO_MANHOLES {
            get {
                return ResourceManager.GetString("STRUCTURED_ELEMENTS_CONNECTED_TO_MANHOLES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Structured elements connected to pipes are out of range in {0}..
        /// </summary>
        public static string STRUCTURED_ELEMENTS_CONNECTED_TO_PIPES {
            get {
                return ResourceManager.GetString("STRUCTURED_ELEMENTS_CONNECTED_TO_PIPES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subnetwork area {0}.
        /// </summary>
        public static string SUBNETWORK_TEMPLATE {
            get {
                return ResourceManager.GetString("SUBNETWORK_TEMPLATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully reset the example data.
        /// </summary>
        public static string SUCCESSFULLY_RESET_EXAMPLE_DATA {
            get {
                return ResourceManager.GetString("SUCCESSFULLY_RESET_EXAMPLE_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to synchronize field format and data.
        /// </summary>
        public static string SYNCHRONIZE_FIELD_FORMAT_AND_DATA_TASK {
            get {
                return ResourceManager.GetString("SYNCHRONIZE_FIELD_FORMAT_AND_DATA_TASK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;None&gt;.
        /// </summary>
        public static string TABLE_NO_VALUE {
            get {
                return ResourceManager.GetString("TABLE_NO_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average Depth.
        /// </summary>
        public static string TABLE_SETTING_AVERAGE_DEPTH {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVERAGE_DEPTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average DEMAND.
        /// </summary>
        public static string TABLE_SETTING_AVR_DEMAND {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_DEMAND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average FLOW.
        /// </summary>
        public static string TABLE_SETTING_AVR_FLOW {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_FLOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average FRICTION FACTOR.
        /// </summary>
        public static string TABLE_SETTING_AVR_FRICTION_FACTOR {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_FRICTION_FACTOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average HEADLOSS.
        /// </summary>
        public static string TABLE_SETTING_AVR_HEAD_LOSS {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_HEAD_LOSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average PIPE QUALITY.
        /// </summary>
        public static string TABLE_SETTING_AVR_PIPE_QUALITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_PIPE_QUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average PRESSURE.
        /// </summary>
        public static string TABLE_SETTING_AVR_PRESSURE {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_PRESSURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average QUALITY.
        /// </summary>
        public static string TABLE_SETTING_AVR_QUALITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_QUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average REACTION RATE.
        /// </summary>
        public static string TABLE_SETTING_AVR_REACTION_RATE {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_REACTION_RATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average SETTING (for pumps &amp; valves).
        /// </summary>
        public static string TABLE_SETTING_AVR_SETTING {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average TOTAL HEAD.
        /// </summary>
        public static string TABLE_SETTING_AVR_TOTAL_HEAD {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_TOTAL_HEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average VELOCITY.
        /// </summary>
        public static string TABLE_SETTING_AVR_VELOCITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_AVR_VELOCITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Demand.
        /// </summary>
        public static string TABLE_SETTING_CUR_DEMAND {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_DEMAND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flow.
        /// </summary>
        public static string TABLE_SETTING_CUR_FLOW {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_FLOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Friction Factor.
        /// </summary>
        public static string TABLE_SETTING_CUR_FRICTIONFACTOR {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_FRICTIONFACTOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Headloss.
        /// </summary>
        public static string TABLE_SETTING_CUR_HEADLOSS {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_HEADLOSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pipe Quality.
        /// </summary>
        public static string TABLE_SETTING_CUR_PIPEQUALITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_PIPEQUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pressure.
        /// </summary>
        public static string TABLE_SETTING_CUR_PRESSURE {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_PRESSURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quality.
        /// </summary>
        public static string TABLE_SETTING_CUR_QUALITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_QUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reaction Rate.
        /// </summary>
        public static string TABLE_SETTING_CUR_REACTIONRATE {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_REACTIONRATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting (for pumps &amp; valves).
        /// </summary>
        public static string TABLE_SETTING_CUR_SETTING {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Head.
        /// </summary>
        public static string TABLE_SETTING_CUR_TOTAL_HEAD {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_TOTAL_HEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Velocity.
        /// </summary>
        public static string TABLE_SETTING_CUR_VELOCITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_CUR_VELOCITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum DEMAND.
        /// </summary>
        public static string TABLE_SETTING_MAX_DEMAND {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_DEMAND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum FLOW.
        /// </summary>
        public static string TABLE_SETTING_MAX_FLOW {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_FLOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum FRICTION FACTOR.
        /// </summary>
        public static string TABLE_SETTING_MAX_FRICTION_FACTOR {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_FRICTION_FACTOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum HEADLOSS.
        /// </summary>
        public static string TABLE_SETTING_MAX_HEAD_LOSS {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_HEAD_LOSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum PIPE QUALITY.
        /// </summary>
        public static string TABLE_SETTING_MAX_PIPE_QUALITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_PIPE_QUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum PRESSURE.
        /// </summary>
        public static string TABLE_SETTING_MAX_PRESSURE {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_PRESSURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum QUALITY.
        /// </summary>
        public static string TABLE_SETTING_MAX_QUALITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_QUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum REACTION RATE.
        /// </summary>
        public static string TABLE_SETTING_MAX_REACTION_RATE {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_REACTION_RATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum SETTING.
        /// </summary>
        public static string TABLE_SETTING_MAX_SETTING {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum TOTAL HEAD.
        /// </summary>
        public static string TABLE_SETTING_MAX_TOTAL_HEAD {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_TOTAL_HEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum VELOCITY.
        /// </summary>
        public static string TABLE_SETTING_MAX_VELOCITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MAX_VELOCITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum DEMAND.
        /// </summary>
        public static string TABLE_SETTING_MIN_DEMAND {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_DEMAND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum FLOW.
        /// </summary>
        public static string TABLE_SETTING_MIN_FLOW {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_FLOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum FRICTION FACTOR.
        /// </summary>
        public static string TABLE_SETTING_MIN_FRICTION_FACTOR {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_FRICTION_FACTOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum HEADLOSS.
        /// </summary>
        public static string TABLE_SETTING_MIN_HEAD_LOSS {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_HEAD_LOSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum PIPE QUALITY.
        /// </summary>
        public static string TABLE_SETTING_MIN_PIPE_QUALITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_PIPE_QUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum PRESSURE.
        /// </summary>
        public static string TABLE_SETTING_MIN_PRESSURE {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_PRESSURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum QUALITY.
        /// </summary>
        public static string TABLE_SETTING_MIN_QUALITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_QUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum REACTION RATE.
        /// </summary>
        public static string TABLE_SETTING_MIN_REACTION_RATE {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_REACTION_RATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum SETTING.
        /// </summary>
        public static string TABLE_SETTING_MIN_SETTING {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum TOTAL HEAD.
        /// </summary>
        public static string TABLE_SETTING_MIN_TOTAL_HEAD {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_TOTAL_HEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum VELOCITY.
        /// </summary>
        public static string TABLE_SETTING_MIN_VELOCITY {
            get {
                return ResourceManager.GetString("TABLE_SETTING_MIN_VELOCITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string TABLE_SETTING_STATUS {
            get {
                return ResourceManager.GetString("TABLE_SETTING_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tabular data name already exist. Please enter another name..
        /// </summary>
        public static string TABULAR_DATA_NAME_ALREADY_EXIST {
            get {
                return ResourceManager.GetString("TABULAR_DATA_NAME_ALREADY_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0123456789&apos;&amp;&lt;-.
        /// </summary>
        public static string TABULAR_DATA_PATTERN {
            get {
                return ResourceManager.GetString("TABULAR_DATA_PATTERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fields.
        /// </summary>
        public static string TEXT_FIELDS {
            get {
                return ResourceManager.GetString("TEXT_FIELDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Images.
        /// </summary>
        public static string TEXT_IMAGES {
            get {
                return ResourceManager.GetString("TEXT_IMAGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DAYS.
        /// </summary>
        public static string TIME_DAYS {
            get {
                return ResourceManager.GetString("TIME_DAYS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HOURS.
        /// </summary>
        public static string TIME_HOURS {
            get {
                return ResourceManager.GetString("TIME_HOURS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MINUTES.
        /// </summary>
        public static string TIME_MINUTES {
            get {
                return ResourceManager.GetString("TIME_MINUTES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SECONDS.
        /// </summary>
        public static string TIME_SECONDS {
            get {
                return ResourceManager.GetString("TIME_SECONDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time series already exist. Please enter another name..
        /// </summary>
        public static string TIME_SERIES_NAME_ALREADY_EXIST {
            get {
                return ResourceManager.GetString("TIME_SERIES_NAME_ALREADY_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0123456789&apos;&amp;&lt;-:.
        /// </summary>
        public static string TIME_SERIES_PATTERN {
            get {
                return ResourceManager.GetString("TIME_SERIES_PATTERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dynamic Layer.
        /// </summary>
        public static string TITLE_DYNAMIC_LAYER_PAGE {
            get {
                return ResourceManager.GetString("TITLE_DYNAMIC_LAYER_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info.
        /// </summary>
        public static string TITLE_INFO {
            get {
                return ResourceManager.GetString("TITLE_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too many errors found. Do you want to cancel the validation and fix errors first?.
        /// </summary>
        public static string TOO_MANY_ERRORS_DO_YOU_WANT_TO_CANCEL {
            get {
                return ResourceManager.GetString("TOO_MANY_ERRORS_DO_YOU_WANT_TO_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top level equal to terrain level..
        /// </summary>
        public static string TOP_LEVEL_EQUAL_TO_TERRAIN_LEVEL {
            get {
                return ResourceManager.GetString("TOP_LEVEL_EQUAL_TO_TERRAIN_LEVEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top Level from bottom level.
        /// </summary>
        public static string TOP_LEVEL_FROM_BOTTOM_LEVEL {
            get {
                return ResourceManager.GetString("TOP_LEVEL_FROM_BOTTOM_LEVEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top of the manholes.
        /// </summary>
        public static string TOP_OF_THE_MANHOLES {
            get {
                return ResourceManager.GetString("TOP_OF_THE_MANHOLES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Topological error not found..
        /// </summary>
        public static string TOPOLOGICAL_ERROR_NOT_FOUND {
            get {
                return ResourceManager.GetString("TOPOLOGICAL_ERROR_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Features must not have gaps between them.
        /// </summary>
        public static string TOPOLOGY_AREA_NO_GAPS_DESCRIPTION {
            get {
                return ResourceManager.GetString("TOPOLOGY_AREA_NO_GAPS_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Area No Gaps.
        /// </summary>
        public static string TOPOLOGY_AREA_NO_GAPS_NAME {
            get {
                return ResourceManager.GetString("TOPOLOGY_AREA_NO_GAPS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Features cannot overlap each other.
        /// </summary>
        public static string TOPOLOGY_AREA_NO_OVERLAP_DESCRIPTION {
            get {
                return ResourceManager.GetString("TOPOLOGY_AREA_NO_OVERLAP_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Area No Overlap.
        /// </summary>
        public static string TOPOLOGY_AREA_NO_OVERLAP_NAME {
            get {
                return ResourceManager.GetString("TOPOLOGY_AREA_NO_OVERLAP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unspecified.
        /// </summary>
        public static string TOPOLOGY_AREA_UNSPECIFIED_NAME {
            get {
                return ResourceManager.GetString("TOPOLOGY_AREA_UNSPECIFIED_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All errors, including all warnings.
        /// </summary>
        public static string TOPOLOGY_ERROR_ALL {
            get {
                return ResourceManager.GetString("TOPOLOGY_ERROR_ALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking topological error...
        /// </summary>
        public static string TOPOLOGY_ERROR_CHECKING {
            get {
                return ResourceManager.GetString("TOPOLOGY_ERROR_CHECKING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixing topological error...
        /// </summary>
        public static string TOPOLOGY_ERROR_FIXING {
            get {
                return ResourceManager.GetString("TOPOLOGY_ERROR_FIXING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add to biggest neighbour area.
        /// </summary>
        public static string TOPOLOGY_ERROR_FIXING_BIGGEST_NEIGHBOUR_AREA {
            get {
                return ResourceManager.GetString("TOPOLOGY_ERROR_FIXING_BIGGEST_NEIGHBOUR_AREA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove overlap from bigger by longest shared edge.
        /// </summary>
        public static string TOPOLOGY_ERROR_FIXING_LONGEST_SHARED_EDGE {
            get {
                return ResourceManager.GetString("TOPOLOGY_ERROR_FIXING_LONGEST_SHARED_EDGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fix Errors.
        /// </summary>
        public static string TOPOLOGY_FIX_ERRORS {
            get {
                return ResourceManager.GetString("TOPOLOGY_FIX_ERRORS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is not set..
        /// </summary>
        public static string TOPOLOGY_NOT_SET_FEATURE_CLASS_ERROR {
            get {
                return ResourceManager.GetString("TOPOLOGY_NOT_SET_FEATURE_CLASS_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to are not set..
        /// </summary>
        public static string TOPOLOGY_NOT_SET_FEATURE_CLASSES_ERROR {
            get {
                return ResourceManager.GetString("TOPOLOGY_NOT_SET_FEATURE_CLASSES_ERROR", resourceCulture);
            }
        }
    }
}
