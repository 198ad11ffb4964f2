using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.ProjectManagement.Update
{
    /// <summary>
    /// Dataset connect used by tables.
    /// </summary>
    public class DatasetConnection: System.IEquatable<DatasetConnection>, System.IComparable, System.IComparable<DatasetConnection>
    {
        /// <summary>
        /// Creates a connection using the dataset name.
        /// When a dataset name connection is use, there may be a variation of which dataset type that is connected to (feature class/table).
        /// </summary>
        /// <param name="datasetName">The table name being connected to.</param>
        /// <remarks>When using this approach chekcks should be initialized to check both possibilities are possible.</remarks>
        public DatasetConnection(string datasetName)
            : this(datasetName, false)
        { }

        /// <summary>
        /// Creates a connection dased on a dataset instance.
        /// </summary>
        /// <param name="dataset"></param>
        public DatasetConnection(IDataset dataset)
        {
            DatasetName = dataset.Name;
            // The type is taken from the instance and not given by the caller.
            IsFeatureClass = dataset is IFeatureClass;
        }

        /// <summary>
        /// Create a connection with the possibily of afining dataset type.
        /// </summary>
        /// <param name="datasetName"></param>
        /// <param name="isFeatureClass"></param>
        public DatasetConnection(string datasetName, bool isFeatureClass)
        {
            DatasetName = datasetName;
            IsFeatureClass = isFeatureClass;
        }

        /// <summary>
        /// Gets or sets the name of dataset being connected to.
        /// </summary>
        public string DatasetName { get; set; }

        /// <summary>
        /// Gets or sets value indicating if it is a feature class being connected to.
        /// </summary>
        public bool IsFeatureClass { get; set; }

        /// <summary>
        /// Identifies if database has dataset passed to be connected
        /// </summary>
        /// <param name="workspace"></param>
        /// <returns></returns>
        public bool ExistsInWorkspace(IFeatureWorkspace workspace)
        {
            var hasPotentialTable = (IWorkspace2)workspace;
            // Looks for the name with the dataset type that is set, so a feature class given with
            // IsFeatureClass false is not found.
            return hasPotentialTable.get_NameExists(IsFeatureClass ? esriDatasetType.esriDTFeatureClass : esriDatasetType.esriDTTable, DatasetName);
        }

        /// <summary>
        /// Opens the table for the connection
        /// </summary>
        /// <param name="workspace">The workspace to open table from.</param>
        /// <returns>The esri table.</returns>
        public ITable OpenAsTable(IFeatureWorkspace workspace)
        {
            return IsFeatureClass ? (ITable)workspace.OpenFeatureClass(DatasetName) : workspace.OpenTable(DatasetName);
        }

        /// <summary>
        /// Determines if this instance is equal to the other object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>true if equal and othewise false.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as DatasetConnection);
        }

        /// <summary>
        /// Gets hash code of object.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Matches Equals on name and type; a null DatasetName throws here.
            return DatasetName.GetHashCode() ^ IsFeatureClass.GetHashCode();
        }

        /// <summary>
        /// Gets comperation result.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            return CompareTo(obj as DatasetConnection);
        }

        /// <summary>
        /// Gets result of comparing.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(DatasetConnection other)
        {
            // Argument order is reversed, so the sort runs by name descending; a null or
            // non-connection value compares as equal.
            return other != null ? other.DatasetName.CompareTo(DatasetName) : 0;
        }
        /// <summary>
        /// Gets result if this instance is equal to the other connection.
        /// </summary>
        /// <param name="other">The other table connection.</param>
        /// <returns>true if equal and otherwise false.</returns>
        public bool Equals(DatasetConnection other)
        {
            if (other == null) return false;
            return other.DatasetName == DatasetName && IsFeatureClass == other.IsFeatureClass;
        }
    }
}
