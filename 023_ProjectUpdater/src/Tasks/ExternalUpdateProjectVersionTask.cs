using System;
using System.IO;
using System.Reflection;
using FOG.Common;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;
using Microsoft.Win32;
using ProjectUpdater.Properties;

namespace ProjectUpdater.Tasks
{
	/// <summary>
	/// Updates version information both in the project metadata file 
	/// and in the project geodatabase.
	/// </summary>
	public class ExternalUpdateProjectVersionTask : UpdateProjectVersionTask
	{
		private const string METADATA_FILE_NAME = "metadata.xml";

		/// <summary>
		/// metadata.xml is expected in the same folder as the workspace path.
		/// </summary>
		protected override string GetMetadataFilePath(ICalveNiaWorkspaceName workspaceName)
		{
			// Locate metadata file.
			string parentDir = Path.GetDirectoryName(workspaceName.Workspace.PathName);
			if (string.IsNullOrEmpty(parentDir) || !Directory.Exists(parentDir))
			{
				throw new DirectoryNotFoundException(parentDir ?? string.Empty);
			}
			string metadataFile = Path.Combine(parentDir, METADATA_FILE_NAME);
			return metadataFile;
		}

		/// <summary>
		/// Uses reflection to load locally installed CalveNia assembly to 
		/// extract its version.
		/// </summary>
		/// <returns>string representation of FOG version</returns>
		protected override string GetFogApplicationVersion()
		{
			// Locate FOG itself
			string installPath = GetFogInstallPath();
			if (string.IsNullOrEmpty(installPath))
			{
				throw new Exception(Resources.CANT_LOCATE_FOG);
			}

			// The registry install path is tried first. If no assembly is found there, the folder
			// of this updater is tried. Both look in a "bin" subfolder.
			string assemblyPath = Path.Combine(installPath, "bin\\CalveNia.dll");
			if (!File.Exists(assemblyPath))
			{
				// Try another attempt
				installPath = Path.GetDirectoryName(GetType().Assembly.Location);
				if (installPath == null)
				{
					throw new Exception("Can't derive directory path from current assembly location");
				}
				assemblyPath = Path.Combine(installPath, "bin\\CalveNia.dll");
				if (!File.Exists(assemblyPath))
				{
					throw new Exception(Resources.CANT_LOCATE_FOG);
				}
			}

			// This will open up assembly manifest without loading the whole assembly
			// thus resolving problems with loading assembly referenced for current app
			// locally (i.e. ESRI cross-platform assemblies).
			Assembly fog = Assembly.ReflectionOnlyLoadFrom(assemblyPath);
			if (fog == null)
			{
				throw new Exception(Resources.CANT_LOCATE_FOG);
			}
			AssemblyName fogAssemblyName = fog.GetName();
			return fogAssemblyName.Version.ToString();
		}

		/// <summary>
		/// Retrieves FOG installation path from system registry.
		/// </summary>
		/// <returns>string with FOG installation path or null</returns>
		private string GetFogInstallPath()
		{
			// The registry key is fixed to release 7.1. A missing key or value gives null, which
			// the caller turns into an exception.
			return (string) WindowsRegistry.GetValue(RegistryHive.LocalMachine, @"Software\evdania GmbH\FOG\7.1", "Install path");
		}
	}
}
