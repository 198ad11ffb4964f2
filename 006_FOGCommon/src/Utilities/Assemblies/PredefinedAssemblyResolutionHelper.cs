/*
 * Resolves assembly load failures from a fixed set of definitions keyed by simple name. A request
 * is parsed, matched to its definition, and checked for an allowed requester and for name and
 * token. It is then loaded from the current location and returned only if its strong name matches
 * with the version ignored. Every rejection returns null, so this helper leaves the request
 * unresolved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace FOG.Common.Utilities.Assemblies {
	public class PredefinedAssemblyResolutionHelper : AssemblyResolutionHelper {
		private readonly Dictionary<string, AssemblyResolutionDefinition> m_definitionsByName = new Dictionary<string, AssemblyResolutionDefinition>();

		public void AddDefinition(AssemblyResolutionDefinition definition) {
			// Dictionary.Add throws ArgumentException when a definition with the same AssemblyName
			// is already registered.
			m_definitionsByName.Add(definition.AssemblyName, definition);
		}

		private AssemblyResolutionDefinition TryGetPossibleDefinition(AssemblyName assemblyName) {
			AssemblyResolutionDefinition resultDefinition;
			m_definitionsByName.TryGetValue(assemblyName.Name, out resultDefinition);
			return resultDefinition;
		}

		public override Assembly TryResolveAssembly(Type requester, ResolveEventArgs args) {
			try {
				var requestedAssemblyName = new AssemblyName(args.Name);

				var definition = TryGetPossibleDefinition(requestedAssemblyName);
				if(definition == null) {
					return null;
				}

				if(!definition.IsCompatibleRequestingAssembly(args.RequestingAssembly)) {
					return null;
				}
				if(!definition.IsAssemblyNameCompatible(requestedAssemblyName)) {
					return null;
				}

				Assembly loadedAssembly = TryLoadAssemblyInCurrentLocationByName(requester, requestedAssemblyName);
				if(loadedAssembly == null) {
					return null;
				}
				// A loaded assembly whose name differs in more than version falls through to null.
				if(AreAssemblyNamesEqualStrongNoVersion(loadedAssembly.GetName(), requestedAssemblyName)) {
					return loadedAssembly;
				}
			} catch(Exception ex) {
				// Any exception thrown by this method may lead to uncatchable crash. So catch everything.
				Trace.WriteLine(ex);
			}
			return null;
		}
	}
}
