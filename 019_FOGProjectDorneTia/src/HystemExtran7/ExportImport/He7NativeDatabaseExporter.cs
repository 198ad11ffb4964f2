using System;
using System.Collections.Generic;
using System.Linq;
using Evdania.Extran.Database;
using Evdania.Extran.Database.Migration;
using FOG.Interfaces;
using FOG.Project.HystemExtran7.ExportImport.HeNative.Exporters;

namespace FOG.Project.HystemExtran7.ExportImport
{
    /// <summary>
    /// Writes the project as a native HystemExtran database: each section exporter turns the rows
    /// of its element into entities of a native system, which is then written as a new model
    /// database with a table for each exported entity type.
    /// </summary>
    public sealed class He7NativeDatabaseExporter
    {
        private readonly ICalveNia m_project;

        public He7NativeDatabaseExporter(ICalveNia project)
        {
            m_project = project;
        }

        public string DatabasePath { get; set; }

        public void Export()
        {
            List<IHe7NativeSectionExporter> exporters = CreateExporters();
            List<Type> entityTypes = exporters.Select(exporter => exporter.EntityType).Distinct().ToList();
            var nativeSystem = new He7NativeDatabaseImporter.He7NativeSystem(entityTypes);
            foreach (IHe7NativeSectionExporter exporter in exporters)
            {
                exporter.Export(nativeSystem);
            }

            nativeSystem.CreateModelDatabase(DatabasePath, Guid.NewGuid().ToString());
            try
            {
                SchemaMigration.Migrate<DBModelAttribute>(nativeSystem.ModelDatabase, entityTypes, true);
                nativeSystem.DoModelDatabase();
            }
            finally
            {
                nativeSystem.CloseModelDatabase();
            }
        }

        /// <summary>
        /// The project's own section exporters, then those the plug-ins add; each is created with
        /// the project.
        /// </summary>
        private List<IHe7NativeSectionExporter> CreateExporters()
        {
            var types = new List<Type> { typeof(He7ManholeExporter), typeof(He7PipeExporter) };
            var provider = m_project.ConfigurationManager as IFogPluginFactoriesProvider;
            if (provider != null)
            {
                types.AddRange(provider.PluginFactories.GetAdditionalNativeExporterTypes());
            }
            return types.Select(type => (IHe7NativeSectionExporter)Activator.CreateInstance(type, m_project)).ToList();
        }
    }
}
