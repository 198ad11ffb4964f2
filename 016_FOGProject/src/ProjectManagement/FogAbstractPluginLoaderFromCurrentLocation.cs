/*
 * Finds MEF exports of type T in the assembly that defines T, building a new catalog and container
 * on each call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Reflection;

namespace FOG.Project.ProjectManagement
{
    public class FogAbstractPluginLoaderFromCurrentLocation<T>
    {
        public IEnumerable<T> Load()
        {
            var catalog = new AssemblyCatalog(typeof(T).Assembly);
            var container = new CompositionContainer(catalog);
            // Returns every export of T under its default contract; LoadByContract does the same
            // for a named contract.
            return container.GetExportedValues<T>();
        }

        public IEnumerable<T> LoadByContract(string contractName)
        {
            var catalog = new AssemblyCatalog(typeof(T).Assembly);
            var container = new CompositionContainer(catalog);
            return container.GetExportedValues<T>(contractName);
        }
    }
}
