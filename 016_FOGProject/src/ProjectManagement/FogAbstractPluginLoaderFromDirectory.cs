/*
 * Loads plugins of type T through MEF: each load builds a directory catalog from DirectoryPath,
 * filtered by AssemblyFileNameFilter. It returns every exported T, either for the default contract
 * or for a named one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;

namespace FOG.Project.ProjectManagement
{
    public class FogAbstractPluginLoaderFromDirectory<T>
    {
        public string DirectoryPath { get; set; }
        public string AssemblyFileNameFilter { get; set; }

        public IEnumerable<T> Load()
        {
            var container = GetContainer();
            var exportedValues = container.GetExportedValues<T>();
            return exportedValues;
        }

        public IEnumerable<T> LoadByContract(string contractName)
        {
            var container = GetContainer();
            var exportedValues = container.GetExportedValues<T>(contractName);
            return exportedValues;
        }

        private CompositionContainer GetContainer()
        {
            // Parts are enumerated up front so that each type load failure is written to trace;
            // the container is still built from the catalog afterwards, and every call scans the
            // directory again.
            var catalog = new DirectoryCatalog(DirectoryPath, AssemblyFileNameFilter);
            try
            {
                ComposablePartDefinition[] partDef = catalog.Parts.ToArray();
            }
            catch (ReflectionTypeLoadException ex)
            {
                foreach (Exception loaderEx in ex.LoaderExceptions)
                {
                    System.Diagnostics.Trace.WriteLine("Available applications loading: " + loaderEx);
                }
            }
            return new CompositionContainer(catalog);
        }
    }
}
