/*
 * Describes one assembly a resolver may supply. It holds a required simple name, an optional
 * public key token and an optional name of the only assembly allowed to request it. The two checks
 * run against a resolve request, and an empty optional value means that criterion accepts
 * anything.
 */
using System;
using System.Reflection;
using System.Text;

namespace FOG.Common.Utilities.Assemblies {
	public class AssemblyResolutionDefinition {
		public AssemblyResolutionDefinition(string assemblyName) {
			if(String.IsNullOrEmpty(assemblyName)) {
				// An empty string is rejected as well, with the same exception type as null.
				throw new ArgumentNullException("assemblyName");
			}
			AssemblyName = assemblyName;
		}

		public string AssemblyName {
			get;
			private set;
		}

		public string PublicKeyToken {
			get;
			set;
		}

		public string RequestingAssemblyName {
			get;
			set;
		}

		public bool IsCompatibleRequestingAssembly(Assembly assembly) {
			if(assembly == null) {
				// A request with no requesting assembly passes only when no requester restriction
				// is set.
				return String.IsNullOrEmpty(RequestingAssemblyName);
			}
			var assemblyName = assembly.GetName();
			return String.IsNullOrEmpty(RequestingAssemblyName) || assemblyName.Name == RequestingAssemblyName;
		}

		public bool IsAssemblyNameCompatible(AssemblyName assemblyName) {
			if(String.IsNullOrEmpty(PublicKeyToken)) {
				return AssemblyName == assemblyName.Name;
			}
			return AssemblyName == assemblyName.Name && PublicKeyToken == GetPublicKeyTokenAsString(assemblyName);
		}

		private string GetPublicKeyTokenAsString(AssemblyName assemblyName) {
			var result = new StringBuilder();
			var byteArray = assemblyName.GetPublicKeyToken();
			for(int i = 0; i < byteArray.Length; i++) {
				// Each token byte becomes two lowercase hex digits, e.g. bytes 0xB7, 0x7A give
				// "b77a", so PublicKeyToken must be set in lowercase to match.
				result.AppendFormat("{0:x2}", byteArray[i]);
			}
			return result.ToString();
		}
	}
}
