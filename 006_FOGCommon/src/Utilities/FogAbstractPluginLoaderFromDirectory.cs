/*
 * Loads MEF exports of type T from the assemblies in DirectoryPath whose file names match
 * AssemblyFileNameFilter. Every Load or LoadByContract call builds a fresh catalog and container.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace FOG.Common.Utilities {
	public class FogAbstractPluginLoaderFromDirectory<T>
	{
		public string DirectoryPath {
			set;
			get;
		}

		public string AssemblyFileNameFilter {
			get;
			set;
		}

		public IEnumerable<T> Load() {
			var container = GetContainer();
			return container.GetExportedValues<T>();
		}

		public IEnumerable<T> LoadByContract(string contractName) {
			var container = GetContainer();
			return container.GetExportedValues<T>(contractName);
		}

		private CompositionContainer GetContainer() {
			var catalog = new DirectoryCatalog(DirectoryPath, AssemblyFileNameFilter);
			try {
				// Enumerating the parts here makes type load failures surface now, so each loader
				// exception is traced. The container is still built from the same catalog
				// afterwards.
				var parts = catalog.Parts.ToArray();
			}
			catch(ReflectionTypeLoadException e) {
				foreach(var ex in e.LoaderExceptions) {
					Trace.WriteLine("Available applications loading: " + ex);
				}
			}
			return new CompositionContainer(catalog);
		}
	}
}
