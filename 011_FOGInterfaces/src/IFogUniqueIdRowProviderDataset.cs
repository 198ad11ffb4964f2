using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Id based dataset e.g. often necessary since child and parent objects need to find the corresponding 
    /// counterpart
    /// </summary>
    public interface IFogUniqueIdRowProviderDataset : IFogRowProviderDataset
    {
        /// <summary>
        /// Deletes items by id.
        /// </summary>
        void DeleteItems(IEnumerable<string> ids);
        void DeleteSingleItem(string id);

        /// <summary>
        /// Loads one item by id.
        /// </summary>
        void LoadSingleItem(string id);
        /// <summary>
        /// Drops a failing item and returns it with its exception.
        /// </summary>
        IEnumerable<IFogRowProviderLoadingExceptionBinding> LoadSingleItemRemovingFailures(string id);
    }

    /// <summary>
    /// Generic Datasetcontainer, holds class instances derived from IFogRowProvider
    /// </summary>
    /// <typeparam name="T">Dataset type derived from IFogRowProvider</typeparam>
    public interface IFogUniqueIdRowProviderDataset<T> : IFogUniqueIdRowProviderDataset, IFogRowProviderDataset, System.IDisposable, IObjectConstructorFactory<T> where T : IFogRowProvider
    {
        /// <summary>
        /// True if an item with this id exists.
        /// </summary>
        bool Exists(string id);
        /// <summary>
        /// Items looked up by id.
        /// </summary>
        IFogRowUniqueIdProviderCollection<T> Items { get; }
    }
}
