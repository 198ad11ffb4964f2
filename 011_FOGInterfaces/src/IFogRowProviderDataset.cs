using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// A Dataset is responsible for loadind and storing a set of RowProviders
    /// </summary>
    public interface IFogRowProviderDataset : System.IDisposable
    {
        IFogElement Element { get; }

        /// <summary>
        /// Throws on the first item that fails to load.
        /// </summary>
        void LoadData();
        /// <summary>
        /// Drops items that fail to load and returns each with its exception.
        /// </summary>
        IEnumerable<IFogRowProviderLoadingExceptionBinding> LoadDataRemovingFailures();
        void SaveData();
    }
}
