/*
 * Holds the field names used as keys for project metadata lookups, such as GetValue and SetValue
 * in CalveNiaMetadata, which resolve them through the table structure. Update there uses the same
 * strings as literals, so a changed value here must match them. Some constants share one string
 * and reach the same field.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project
{
	public class ProjectMetadataNames
	{
		#region Fields

		public const string LAST_MODIFIED = "Last Modified";
		public const string LAST_USER = "Last User";
		public const string ENGINE = "Engine";
		public const string MODEL_CATALOGUE = "Model Catalogue";
		public const string CITY_CATALOGUE = "City Catalogue";
		public const string COMPUTATION_CATALOGUE = "Computation Catalogue";
		/// <summary>
		/// Same string as COMPUTATION_FOLDER_NAME; likewise SITE_CATALOGUE_NAME and
		/// SITE_FOLDER_NAME, and NAME and MODEL_FOLDER_NAME.
		/// </summary>
		public const string COMPUTATION_CATALOGUE_NAME = "Computation (Folder) Name";
		public const string COMPUTATION_FOLDER_NAME = "Computation (Folder) Name";
		public const string COMPUTATION_SUB_CATALOGUE = "Computation Sub Catalogue";
		public const string SITE_CATALOGUE = "Site Catalogue";
		public const string SITE_SUB_CATALOGUE = "Site Sub Catalogue";
		public const string SITE_CATALOGUE_NAME = "Site (Folder) Name";
		public const string SITE_FOLDER_NAME = "Site (Folder) Name";
		public const string NAME = "Model (Folder) Name";
		public const string MODEL_PATH = "Model Path";
		public const string VERSION = "Version";
		/// <summary>
		/// The field named Build, which Update fills with the application version when undefined.
		/// </summary>
		public const string FOG_VERSION = "Build";
		public const string PROJECT_ID = "Project ID";
		public const string COMPUTATION_PATH = "Computation Path";
		public const string SITE_PATH = "Site Path";
		public const string RASTER_DATASET_WORKSPACE_PATH = "Raster dataset workspace path";
		public const string RASTER_DATASET_NAME = "Raster dataset name";
		public const string BASE_GROUP = "Base Group";
		public const string SCENARIO_GROUP = "Scenario Group";
		public const string MODEL_TYPE = "Model Type";
		public const string CATEGORY = "Category";
		public const string SKELETON = "Skeleton";
		public const string NETWORK_TYPE = "Network Type";
		public const string SITE_STORE = "Site Store";
		public const string COMPUTATION_STORE = "Computation Store";
		public const string PREFIX = "Prefix";
        public const string DESCRIPTION = "Description";

		/// <summary>
		/// Holds an integer spatial reference code; reading it back yields -1 when it is missing or
		/// not an integer.
		/// </summary>
		public const string MAP_SPATIAL_REFERENCE_CODE = "Map Spatial Reference";
		public const string INITIALIZED = "Initialized";
		public const string MODEL_FOLDER_NAME = "Model (Folder) Name";
		public const string LAST_UPLOAD = "Last Upload";
		public const string LAST_DOWNLOAD = "Last Download";
		#endregion
	}
}
