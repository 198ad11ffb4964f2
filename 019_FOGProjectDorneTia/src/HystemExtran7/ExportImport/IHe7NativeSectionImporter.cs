using System;
using Evdania.Business.Framework;
using Evdania.Extran.Database;
using FOG.Interfaces;

namespace FOG.Project.HystemExtran7.ExportImport
{
    /// <summary>
    /// Imports the entities of one type from a native HystemExtran database into the project.
    /// Implementations have a constructor taking the project structure.
    /// </summary>
    public interface IHe7NativeSectionImporter
    {
        /// <summary>
        /// The entity type read from the native database.
        /// </summary>
        Type EntityType { get; }

        void Import(EvdaniaSystem nativeSystem, DirectDatabase database, ImportDataTransferMode mode);
    }
}
