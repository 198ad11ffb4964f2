using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Dataset to load and store a list of rowproviders
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IFogSimpleRowProviderDataset<T> : IFogRowProviderDataset, System.IDisposable, IObjectConstructorFactory<T> where T : IFogRowProvider
    {
        /// <summary>
        /// Loaded items collection.
        /// </summary>
        IFogRowProviderCollection<T> Items { get; }
        /// <summary>
        /// Items to use as current, which may differ from all loaded items.
        /// </summary>
        IEnumerable<T> ActualItems { get; }
    }
}
