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
        void SaveData();
        /// <summary>
        /// Saves, then reloads from the database.
        /// </summary>
        void SaveAndReloadData();
    }
}
