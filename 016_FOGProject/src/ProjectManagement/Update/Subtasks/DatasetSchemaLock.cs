using System;
using ESRI.ArcGIS.Geodatabase;


namespace FOG.Project.ProjectManagement.Update.Subtasks {
    /// <summary>
    /// Simple utility class to use with the using statement to obtain and release an Arcgis schema lock 
    /// of a dataset while the dataset structure is being modified. When and where to obtain schema locks
    /// is a real mess in Arcgis. This doesn't solve all schema locking iusses. In general the goal of this class
    /// is to prevent the schema modification code from causing deadlock with the COM port, shape file cache, geodatabase
    /// cache, or a reference to a dataset in a layer in a map application. Yes, this is heuristics and will work until Esri 
    /// changes the code in the geodatabase.
    /// </summary>
    public class DatasetSchemaLock : IDisposable {
        /// <summary>
        /// The dataset must implement ISchemaLock or the cast throws.
        /// </summary>
        private readonly ISchemaLock m_lock;

        /// <summary>
        /// Takes an exclusive schema lock; Dispose drops it back to shared rather than releasing
        /// it.
        /// </summary>
        public DatasetSchemaLock(IDataset dataset) {
            m_lock = (ISchemaLock) dataset;
            m_lock.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);
        }

        public void Dispose() {
            m_lock.ChangeSchemaLock(esriSchemaLock.esriSharedSchemaLock);
        }
    }
}
