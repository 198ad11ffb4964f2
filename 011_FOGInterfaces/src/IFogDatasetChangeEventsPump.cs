using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// This interface is provided by event pump so clients can monitor for update information.
    /// Untrasactional.
    /// </summary>
    public interface IFogDatasetChangeEventsPump
    {
        /// <summary>
        /// Raised when a dataset element changes, carrying its element name.
        /// </summary>
        event EventHandler<FogDatasetChangeEventArgs> DatasetModified;

        void OnDatasetModified(string elementName);
    }
}
