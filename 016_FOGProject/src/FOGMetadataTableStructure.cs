/*
 * Builds and holds a fixed table of metadata field descriptions, which callers can look up by
 * position or by internal name, or list as keys. LoadXmlConfiguration must run first. It empties
 * three parallel collections and refills them in one fixed order. Fields with a restricted set of
 * values also get a value domain, which pairs internal values with display text taken from
 * resources. Before loading, both lookups return null and FieldsCount is zero. The engine domain
 * is built from the names given to the constructor.
 */
using System.Collections.Generic;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Implements metadata internal structure.
    /// </summary>
    internal class FOGMetadataTableStructure : IFogMetadataTableStructure
    {
        /// <summary>
        /// Public so other code can compare against the internal values used in the store and
        /// version domains built below.
        /// </summary>
        public const string SERVER_TEXT = "Server";
        public const string EXTERNAL_TEXT = "External";
        public const string MY_PC_TEXT = "My PC";
        public const string MASTER_TEXT = "Master";
        public const string COPY_TEXT = "Copy";

        /// <summary>
        /// Splits a resource string into display items, so a resource text of the form "A|B" yields
        /// the two items "A" and "B". These items are passed with the internal value array of the
        /// same domain.
        /// </summary>
        private const char DOMAIN_SEPARATOR = '|';

        #region Class Members
        /// <summary>
        /// Stored as given and read only by LoadXmlConfiguration, where it serves as both the
        /// internal values and the display names of the engine domain.
        /// </summary>
        private string[] m_availableEngineNames;

        /// <summary>
        /// The list, the dictionary and the name list are kept in step by
        /// AddMetadataFieldDescription and ClearMetadataFieldRepository. A field's index here is
        /// also its index in m_internalNames.
        /// </summary>
        private List<IMetadataFieldDescription> m_fieldsList = new List<IMetadataFieldDescription>();
        private Dictionary<string, IMetadataFieldDescription> m_fieldsDictionary = new Dictionary<string, IMetadataFieldDescription>();
        private List<string> m_internalNames = new List<string>();
        #endregion

        #region Constructors
        public FOGMetadataTableStructure(string[] availableEngineNames)
        {
            m_availableEngineNames = availableEngineNames;
        }
        #endregion

        #region IMetadataTableStructure Members
        public IMetadataFieldDescription GetFieldDescription(int index)
        {
            // Any index outside 0 to Count minus 1, such as -1, or Count itself, returns null
            // instead of throwing.
            if (index <= -1 || index >= m_fieldsList.Count)
            {
                return null;
            }

            return m_fieldsList[index];
        }

        public IMetadataFieldDescription GetFieldDescription(string fogName)
        {
            IMetadataFieldDescription result = null;

            // Dictionary.TryGetValue throws on a null key, so null is turned away here. An unknown
            // name leaves result null.
            if (fogName != null)
            {
                m_fieldsDictionary.TryGetValue(fogName, out result);
            }

            return result;
        }

        public string[] GetAllFieldKeys()
        {
            // ToArray builds a new array, so a caller that edits it leaves the stored names
            // unchanged. Names come in load order.
            return m_internalNames.ToArray();
        }

        public string[] GetFieldKeysToCopy()
        {
            // A new array is built on each call. Each of its 22 entries matches an internal name
            // registered in LoadXmlConfiguration, so GetFieldDescription(string) finds each one
            // after loading. Fields such as "Engine", "Last User" and "Project ID" are not in the
            // list.
            string[] result = {
                "Base Group",
                "Scenario Group",
                "Model Type",
                "Category",
                "Skeleton",
                "Network Type",
                "Site Store",
                "Site Catalogue",
                "Site Sub Catalogue",
                "Site (Folder) Name",
                "Computation Store",
                "Computation Catalogue",
                "Computation Sub Catalogue",
                "Computation (Folder) Name",
                "Prefix",
                "Description",
                "Site Path",
                "Raster dataset workspace path",
                "Raster dataset name",
                "Computation Path",
                "Map Spatial Reference",
                "Initialized"
            };

            return result;
        }

        public int FieldsCount
        {
            get { return m_fieldsList.Count; }
        }

        public void LoadXmlConfiguration()
        {
            // Clearing first lets this method run more than once. Without it, the second run would
            // throw on the first Dictionary.Add because the key already exists.
            ClearMetadataFieldRepository();

            // The same array is used for values and display text, so engine names are shown
            // exactly as they were passed in.
            MetadataDomainDescription domainEnginesType =
                new MetadataDomainDescription(m_availableEngineNames, m_availableEngineNames);

            // Six fixed internal category values. The display text comes from the resource string
            // split on DOMAIN_SEPARATOR.
            MetadataDomainDescription domainCategories =
                new MetadataDomainDescription(
                    new string[] { "Active", "Backup", "Computation", "Draft", "History", "Original" },
                    Resources.METADATA_CATEGORIES_DOMAIN.Split(DOMAIN_SEPARATOR));

            MetadataDomainDescription domainVersionTypes =
                new MetadataDomainDescription(
                    new string[] { COPY_TEXT, MASTER_TEXT },
                    new string[] { Resources.METADATA_VERSION_TYPE_COPY, Resources.METADATA_VERSION_TYPE_MASTER });

            MetadataDomainDescription domainModelTypes =
                new MetadataDomainDescription(
                    new string[] { "Base", "Scenario" },
                    Resources.METADATA_MODEL_TYPE_DOMAIN.Split(DOMAIN_SEPARATOR));

            MetadataDomainDescription domainSkeletonTypes =
                new MetadataDomainDescription(
                    new string[] { "CSO", "Detailed", "Macro", "Micro", "Tunnel", "Strategic", "Network Data", "Trunk", "Other" },
                    Resources.METADATA_SCELETON_DOMAIN.Split(DOMAIN_SEPARATOR));

            MetadataDomainDescription domainNetworkTypes =
                new MetadataDomainDescription(
                    new string[] { "Sewer", "Water" },
                    Resources.METADATA_NETWORK_TYPE_DOMAIN.Split(DOMAIN_SEPARATOR));

            // One domain instance is shared by both the "Site Store" and "Computation Store"
            // fields.
            MetadataDomainDescription domainStoreTypes =
                new MetadataDomainDescription(
                    new string[] { MY_PC_TEXT, EXTERNAL_TEXT, SERVER_TEXT },
                    Resources.METADATA_STORE_DOMAIN.Split(DOMAIN_SEPARATOR));
            
            // The order of these calls sets the index order for GetFieldDescription(int) and
            // GetAllFieldKeys. For example, index 0 is "Model (Folder) Name" and index 2 is
            // "Version". After all 34 calls, FieldsCount is 34.
            AddMetadataFieldDescription(new MetadataFieldDescription("Model (Folder) Name", Resources.METADATA_MODEL_FOLDER_NAME));
            AddMetadataFieldDescription(new MetadataFieldDescription("Last User", Resources.METADATA_LAST_USER));
            // Only the fields given a domain argument, such as this one, "Engine" and "Category",
            // get a restricted value set. The rest are built without one.
            AddMetadataFieldDescription(new MetadataFieldDescription("Version", Resources.METADATA_VERSION, domainVersionTypes));
            AddMetadataFieldDescription(new MetadataFieldDescription("Last Modified", Resources.METADATA_LAST_MODIFIED));
            AddMetadataFieldDescription(new MetadataFieldDescription("Last Upload", Resources.METADATA_LAST_UPLOAD));
            AddMetadataFieldDescription(new MetadataFieldDescription("Last Download", Resources.METADATA_LAST_DOWNLOAD));
            AddMetadataFieldDescription(new MetadataFieldDescription("Engine", Resources.METADATA_ENGINE, domainEnginesType));
            AddMetadataFieldDescription(new MetadataFieldDescription("Base Group", Resources.METADATA_BASE_GROUP));
            AddMetadataFieldDescription(new MetadataFieldDescription("Scenario Group", Resources.METADATA_SCENARIO_GROUP));
            AddMetadataFieldDescription(new MetadataFieldDescription("Model Type", Resources.METADATA_MODEL_TYPE, domainModelTypes));
            AddMetadataFieldDescription(new MetadataFieldDescription("Category", Resources.METADATA_CATEGORY, domainCategories));
            AddMetadataFieldDescription(new MetadataFieldDescription("Skeleton", Resources.METADATA_SKELETON, domainSkeletonTypes));
            AddMetadataFieldDescription(new MetadataFieldDescription("Network Type", Resources.METADATA_NETWORK_TYPE, domainNetworkTypes));
            AddMetadataFieldDescription(new MetadataFieldDescription("City Catalogue", Resources.METADATA_CITY_CATALOGUE));
            AddMetadataFieldDescription(new MetadataFieldDescription("Model Catalogue", Resources.METADATA_MODEL_CATALOGUE));
            AddMetadataFieldDescription(new MetadataFieldDescription("Site Store", Resources.METADATA_SITE_STORE, domainStoreTypes));
            AddMetadataFieldDescription(new MetadataFieldDescription("Site Catalogue", Resources.METADATA_SITE_CATALOGUE));
            AddMetadataFieldDescription(new MetadataFieldDescription("Site Sub Catalogue", Resources.METADATA_SITE_SUB_CATALOGUE));
            AddMetadataFieldDescription(new MetadataFieldDescription("Site (Folder) Name", Resources.METADATA_SITE_FOLDER_NAME));
            AddMetadataFieldDescription(new MetadataFieldDescription("Computation Store", Resources.METADATA_COMPUTATION_STORE, domainStoreTypes));
            AddMetadataFieldDescription(new MetadataFieldDescription("Computation Catalogue", Resources.METADATA_COMPUTATION_CATALOGUE));
            AddMetadataFieldDescription(new MetadataFieldDescription("Computation Sub Catalogue", Resources.METADATA_COMPUTATION_SUB_CATALOGUE));
            AddMetadataFieldDescription(new MetadataFieldDescription("Computation (Folder) Name", Resources.METADATA_COMPUTATION_FOLDER_NAME));
            AddMetadataFieldDescription(new MetadataFieldDescription("Model Path", Resources.METADATA_MODEL_PATH));
            AddMetadataFieldDescription(new MetadataFieldDescription("Site Path", Resources.METADATA_SITE_PATH));
            AddMetadataFieldDescription(new MetadataFieldDescription("Computation Path", Resources.METADATA_COMPUTATION_PATH));
            AddMetadataFieldDescription(new MetadataFieldDescription("Prefix", Resources.METADATA_PREFIX));
            AddMetadataFieldDescription(new MetadataFieldDescription("Build", Resources.METADATA_VERSION));
            AddMetadataFieldDescription(new MetadataFieldDescription("Description", Resources.METADATA_DESCRIPTION));
            AddMetadataFieldDescription(new MetadataFieldDescription("Project ID", Resources.METADATA_PROJECT_ID));
            AddMetadataFieldDescription(new MetadataFieldDescription("Map Spatial Reference", Resources.METADATA_MAP_SPATIAL_REFERENCE_CODE));
            AddMetadataFieldDescription(new MetadataFieldDescription("Initialized", Resources.METADATA_INITIALIZED));
            AddMetadataFieldDescription(new MetadataFieldDescription("Raster dataset workspace path", Resources.METADATA_RASTER_WORKSPACE_PATH));
            AddMetadataFieldDescription(new MetadataFieldDescription("Raster dataset name", Resources.METADATA_RASTER_DATASET_NAME));
        }
        #endregion

        #region Helpers
        private void ClearMetadataFieldRepository()
        {
            // All three collections are cleared together so that lookups by index and by name can
            // never disagree.
            m_fieldsDictionary.Clear();
            m_fieldsList.Clear();
            m_internalNames.Clear();
        }

        private void AddMetadataFieldDescription(IMetadataFieldDescription field)
        {
            // The dictionary is filled first, and Dictionary.Add throws on a duplicate internal
            // name. On a duplicate, neither list gets the field, so the three collections stay in
            // step.
            m_fieldsDictionary.Add(field.InternalName, field);
            m_fieldsList.Add(field);
            m_internalNames.Add(field.InternalName);
        }
        #endregion
    }
}
