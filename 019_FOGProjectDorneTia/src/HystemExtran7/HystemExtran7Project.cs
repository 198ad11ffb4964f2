using System.Collections.Generic;
using System.Diagnostics;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.DorneTia.Project;
using FOG.Project.HystemExtran7.ExportImport;
using FOG.Project.HystemExtran7.Structure;
using FOG.Project.Structure;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// A HystemExtran 7 sewer network project.
    /// </summary>
    [DebuggerDisplay("{ProjectType} project | {ProjectPath}")]
    public sealed class HystemExtran7Project : FOGHystemExtranProject
    {
        public HystemExtran7Project()
        {
            ProjectType = ProjectTypes.HystemExtran7;
        }

        /// <summary>
        /// The database workspace is open before the structure is handed out.
        /// </summary>
        protected override FogStructure CreateStructure()
        {
            var structure = new HystemExtran7Structure(this);
            structure.OpenDatabaseWorkspace();
            return structure;
        }

        protected override CalveNiaContentCutter CreateProjectCutter()
        {
            return new HeProjectContentCutter { SourceProject = this };
        }

        public override ICalveNiaGuiConfiguration GuiConfiguration
        {
            get
            {
                if (m_guiConfiguration == null)
                {
                    m_guiConfiguration = new He7ProjectGuiConfiguration(this);
                }
                return m_guiConfiguration;
            }
        }

        /// <summary>
        /// Imports the chosen sections of a native HystemExtran database into the project through
        /// the native section importers.
        /// </summary>
        public override void ImportNativeDatabase(string filePath, ImportDataTransferMode mode,
                                                  IEnumerable<HeNativeImportSection> sections)
        {
            var importer = new He7NativeDatabaseImporter(this)
                           {
                               DatabasePath = filePath,
                               Mode = mode
                           };
            importer.Import(sections);
        }

        /// <summary>
        /// Writes the project as a native HystemExtran database through the native section
        /// exporters.
        /// </summary>
        public void ExportNativeDatabase(string filePath)
        {
            new He7NativeDatabaseExporter(this) { DatabasePath = filePath }.Export();
        }
    }
}
