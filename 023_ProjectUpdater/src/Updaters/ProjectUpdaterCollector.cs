/*
 * Finds updater plug-ins beside this assembly and sets each one up for standalone use. Every
 * updater gets an invariant repository layout and an ExternalProjectUpdaterProjectContext. All
 * those contexts share one FOG application instance, and each updater builds its template datasets
 * as ExternalTemplateDataset. CollectAvailableProjectFactories must run before ToCollection, which
 * copies the prepared list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using FOG.Common.Utilities;
using FOG.Project.ProjectManagement;
using FOG.Project.ProjectManagement.Update;
using Fog.Application;
using ProjectUpdater.Template;

namespace ProjectUpdater.Updaters
{
    public class ProjectUpdaterCollector
    {
        /// <summary>
        /// Null until CollectAvailableProjectFactories runs.
        /// </summary>
        private List<IFogExternalProjectUpdator> Updaters { get; set; }

        public void CollectAvailableProjectFactories()
        {
            // Sorted by caption in descending order, so "B" comes before "A".
            Updaters = LocateAvailableProjectUpdaters().OrderByDescending(u => u.Caption).ToList();
            // One application instance is shared by every updater's project context.
            var fogApplication = new FogApplicationFactory().CreateApplication();
            foreach (var updater in Updaters)
            {
                updater.RepositoryLayout = new FogInvariantRepositoryDescription();
                ((ICalveNiaUpdaterImpl)updater).ProjectContext = new ExternalProjectUpdaterProjectContext(fogApplication);
                // The factory receives each dataset's type name and caption.
                updater.InitializeTemplateDatasetViaFactory(
                    (typeName, caption) => new ExternalTemplateDataset(typeName, caption));
            }
            // An empty result is an error whose message names this assembly's location.
            if (Updaters.Count == 0)
                throw new Exception(string.Format("No updater is found in the target location {0}",
                                                  GetType().Assembly.Location));
        }

        /// <summary>
        /// Loads every CalveNia*.dll in this assembly's directory that provides
        /// IFogExternalProjectUpdator. Any load error is wrapped together with the path so the
        /// failing location shows.
        /// </summary>
        public IEnumerable<IFogExternalProjectUpdator> LocateAvailableProjectUpdaters()
        {
            string assemblyPath = string.Empty;
            try
            {
                // Assigned inside the try, so the wrapped error shows the path whenever Location
                // itself succeeded; otherwise it stays empty.
                assemblyPath = GetType().Assembly.Location;
                var loader = new FOG.Common.Utilities.FogAbstractPluginLoaderFromDirectory<IFogExternalProjectUpdator>
                                 {
                                     DirectoryPath = Path.GetDirectoryName(assemblyPath),
                                     AssemblyFileNameFilter = "CalveNia*.dll"
                                 };
                return loader.Load();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read assemblies from " + assemblyPath, ex);
            }
        }

        public ObservableCollection<IFogExternalProjectUpdator> ToCollection()
        {
            // A copy of the list; if called before collecting, the null list makes the constructor
            // throw ArgumentNullException.
            return new ObservableCollection<IFogExternalProjectUpdator>(Updaters);
        }
    }
}
