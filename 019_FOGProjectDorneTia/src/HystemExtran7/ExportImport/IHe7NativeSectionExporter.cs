using System;
using Evdania.Business.Framework;

namespace FOG.Project.HystemExtran7.ExportImport
{
    /// <summary>
    /// Exports the rows of one project element as entities of one type into a native HystemExtran
    /// system. Implementations have a constructor taking the project.
    /// </summary>
    public interface IHe7NativeSectionExporter
    {
        /// <summary>
        /// The entity type written to the native system.
        /// </summary>
        Type EntityType { get; }

        void Export(EvdaniaSystem nativeSystem);
    }
}
