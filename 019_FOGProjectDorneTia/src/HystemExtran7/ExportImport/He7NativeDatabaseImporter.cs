using System;
using System.Collections.Generic;
using System.Linq;
using Evdania.Business.Framework;
using Evdania.Extran.Database;
using FOG.Interfaces;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.HystemExtran7.ExportImport.HeNative.Importers;

namespace FOG.Project.HystemExtran7.ExportImport
{
    /// <summary>
    /// Imports chosen sections of a native HystemExtran database: each section importer reads the
    /// entities of its type from the database and writes them into the project.
    /// </summary>
    public sealed class He7NativeDatabaseImporter
    {
        /// <summary>
        /// The section each known entity class belongs to.
        /// </summary>
        private static readonly Dictionary<string, HeNativeImportSection> s_sectionOfEntityClass =
            new Dictionary<string, HeNativeImportSection>
            {
                { "Extran2DParametersatzDO", HeNativeImportSection.Extran2DParameterSets },
                { "SchachtDO", HeNativeImportSection.NetworkElements },
                { "RohrDO", HeNativeImportSection.NetworkElements },
            };

        private readonly ICalveNia m_project;

        public He7NativeDatabaseImporter(ICalveNia project)
        {
            m_project = project;
        }

        public string DatabasePath { get; set; }

        public ImportDataTransferMode Mode { get; set; }

        /// <summary>
        /// The importers of the chosen sections run one after another on one reading of the
        /// database. Nothing is opened when no chosen section has an importer.
        /// </summary>
        public void Import(IEnumerable<HeNativeImportSection> sections)
        {
            var chosen = new HashSet<HeNativeImportSection>(sections);
            List<IHe7NativeSectionImporter> importers = CreateImporters()
                .Where(importer => IsChosen(chosen, SectionOf(importer.EntityType)))
                .ToList();
            if (importers.Count == 0)
            {
                return;
            }

            // a missing file is reported, not created empty
            var database = new DirectDatabase { AllowNew = false };
            database.Open(DatabasePath);
            try
            {
                var nativeSystem = new He7NativeSystem(importers.Select(importer => importer.EntityType));
                foreach (IHe7NativeSectionImporter importer in importers)
                {
                    importer.Import(nativeSystem, database, Mode);
                }
            }
            finally
            {
                database.Close();
            }
        }

        private static bool IsChosen(HashSet<HeNativeImportSection> chosen, HeNativeImportSection? section)
        {
            return section.HasValue && chosen.Contains(section.Value);
        }

        /// <summary>
        /// A class no section names belongs to none and is never imported.
        /// </summary>
        public static HeNativeImportSection? SectionOf(Type entityType)
        {
            HeNativeImportSection section;
            return s_sectionOfEntityClass.TryGetValue(entityType.Name, out section) ? section : (HeNativeImportSection?)null;
        }

        /// <summary>
        /// The project's own section importers (manholes before the pipes drawn between them),
        /// then those the plug-ins add; each is created with the project structure.
        /// </summary>
        private IEnumerable<IHe7NativeSectionImporter> CreateImporters()
        {
            var types = new List<Type> { typeof(He7ManholeImporter), typeof(He7PipeImporter) };
            var provider = m_project.ConfigurationManager as IFogPluginFactoriesProvider;
            if (provider != null)
            {
                types.AddRange(provider.PluginFactories.GetAdditionalNativeImporterTypes());
            }
            return types.Select(type => (IHe7NativeSectionImporter)Activator.CreateInstance(type, m_project.Structure))
                        .ToList();
        }

        /// <summary>
        /// The native system reads the importers' entity types besides the framework's own.
        /// </summary>
        internal sealed class He7NativeSystem : EvdaniaSystem
        {
            private readonly List<Type> m_entityTypes;

            public He7NativeSystem(IEnumerable<Type> entityTypes)
            {
                m_entityTypes = entityTypes.ToList();
            }

            protected override List<Type> Typenliste()
            {
                List<Type> types = base.Typenliste();
                types.AddRange(m_entityTypes.Where(type => !types.Contains(type)));
                return types;
            }
        }
    }
}
