using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Datasets are cached, so repeated calls may return the same instance.
    /// </summary>
    public interface IFogRowProviderDatasetFactory
    {
        /// <summary>
        /// Method creates new or returns existing instance of the required special dataset
        /// </summary>
        /// <param name="elementName">Object class name of the requested object</param>
        IFogRowProviderDataset CreateDataset(string elementName);
        /// <summary>
        /// Method creates new or returns existing instance of the required special dataset
        /// </summary>
        /// <param name="implementationType">Implementation type of the requested object</param>
        IFogRowProviderDataset CreateDataset(Type implementationType);
    }
}
