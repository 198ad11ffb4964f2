using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Datasetcontainer for special objects that are loaded from the database and e.g. be shown in cs or table windows
    /// </summary> 
    public interface IFogTableBasedSpecialWorkspace
    {
        /// <summary>
        /// Initialize with a project or a structure before loading.
        /// </summary>
        void Initialize(ICalveNia project);
        void Initialize(IFogStructure structure);

        void LoadData();
        /// <summary>
        /// Drops failing items and returns each with its exception.
        /// </summary>
        IEnumerable<IFogRowProviderLoadingExceptionBinding> LoadDataRemovingFailures();
        void SaveData();
        /// <summary>
        /// Saves, then reloads from the database.
        /// </summary>
        void SaveAndReloadData();
    }
}
