/*
 * Collects project factories from plugin assemblies and indexes them by project type and by name,
 * including synonyms. CollectAvailableProjectFactories must run before any lookup or property,
 * because both dictionaries stay null until AddProjectFactories fills them. Lookups return null or
 * ProjectTypes.None for unknown keys instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FOG.Common;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement
{
    /// <summary>
    /// Looks up project factories found in CalveNia*.dll files next to this assembly, by project
    /// type and by name or synonym.
    /// </summary>
    class CalveNiaFactories
    {
        /// <summary>
        /// Holds one factory per project type; ToDictionary throws ArgumentException if two
        /// factories report the same type.
        /// </summary>
        private Dictionary<ProjectTypes, ICalveNiaFactory> FactoriesByType { get; set; }

        /// <summary>
        /// Holds primary names and synonyms together, compared with the default case-sensitive
        /// string comparer.
        /// </summary>
        private Dictionary<string, ICalveNiaFactory> FactoriesByName { get; set; }

        public void CollectAvailableProjectFactories()
        {
            IEnumerable<ICalveNiaFactory> projectFactories = LocateAvailableProjectFactories();
            AddProjectFactories(projectFactories);
        }

        public static IEnumerable<ICalveNiaFactory> LocateAvailableProjectFactories()
        {
            string assemblyLocation = string.Empty;
            try
            {
                assemblyLocation = typeof(CalveNiaFactories).Assembly.Location;
                var pluginLoader = new FogAbstractPluginLoaderFromDirectory<ICalveNiaFactory>()
                        {
                            DirectoryPath = Path.GetDirectoryName(assemblyLocation),
                            AssemblyFileNameFilter = "CalveNia*.dll"
                        };
                return pluginLoader.Load();
            }
            catch (Exception e)
            {
                // Any failure, including one during loading, is wrapped in an Exception that names
                // the assembly path, which stays empty if reading Location itself failed.
                throw new Exception("Failed to read assemblies from "+assemblyLocation, e);
            }
        }

        public void AddProjectFactories(IEnumerable<ICalveNiaFactory> factories)
        {
            // Each call replaces both dictionaries instead of merging into them.
            FactoriesByType = factories.ToDictionary((ICalveNiaFactory factory) => factory.ProjectType);
            FactoriesByName = factories.ToDictionary((ICalveNiaFactory factory) => factory.Name);

            // add synonims
            var synonimToFactoryPairs = from factory in factories
                                        from synonim in factory.SynonimNames
                                        select new { Synonim = synonim, Factory = factory };

            foreach (var synonimToFactory in synonimToFactoryPairs)
            {
                // Add throws ArgumentException when a synonym equals another factory's name or an
                // earlier synonym. FactoriesByName is then partly filled while FactoriesByType is
                // already complete.
                FactoriesByName.Add(synonimToFactory.Synonim, synonimToFactory.Factory);
            }
        }


        public IEnumerable<ProjectTypes> AvailableProjectTypes
        {
            get
            {
                return this.FactoriesByType.Keys;
            }
        }

        public IEnumerable<string> AvailableNames
        {
            get
            {
                return this.FactoriesByName.Keys;
            }
        }

        public IEnumerable<ICalveNiaTypeConfiguration> AvailableProjectTypeConfigurations
        {
            get
            {
                // Every ICalveNiaFactory is also an ICalveNiaTypeConfiguration, which lets these
                // values and GetProjectTypeConfiguration return factories directly.
                return this.FactoriesByType.Values;
            }
        }

        public ICalveNiaFactory GetProjectFactory(ProjectTypes projectType)
        {
            ICalveNiaFactory projectFactory;
            // An unknown type leaves projectFactory null, and that null is returned.
            this.FactoriesByType.TryGetValue(projectType, out projectFactory);
            return projectFactory;
        }

        public ICalveNiaTypeConfiguration GetProjectTypeConfiguration(ProjectTypes projectType)
        {
            return this.GetProjectFactory(projectType);
        }

        public ProjectTypes GetProjectTypeByEngineName(string name)
        {
            ICalveNiaFactory projectFactory;
            // A null name throws ArgumentNullException, and an unknown name gives
            // ProjectTypes.None.
            FactoriesByName.TryGetValue(name, out projectFactory);
            if (projectFactory == null)
            {
                return ProjectTypes.None;
            }
            return projectFactory.ProjectType;
        }
    }
 }
