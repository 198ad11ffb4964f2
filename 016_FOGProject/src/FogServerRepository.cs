using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;
using ESRI.ArcGIS.Framework;
using System.Windows.Forms;

namespace FOG.Project
{
	/// <summary>
	/// Implementation of a repository based on file system
	/// </summary>
	internal sealed class FOGServerRepository : IFOGServerRepository
	{
		private readonly List<ICalveNia> m_serverWorkspace = new List<ICalveNia>();
		private readonly IFogConfigurationManager m_configManager;
		private readonly IFOGFileSystem m_fileSytem;
		private DirectoryInfo m_serverDir;
		private string m_workspacePath;
		private ICalveNia m_currentProject;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fogConfigurationManager">Reference to configuration mamanger</param>
		public FOGServerRepository(IFogConfigurationManager fogConfigurationManager)
		{
			m_configManager = fogConfigurationManager;
			m_fileSytem = new FogWorkspaceFileSystem(fogConfigurationManager);
		}

		public DirectoryInfo ServerDir
		{
			get { return m_serverDir; }
		}

		public bool IsWorkspace
		{
			get { return true; }
		}

		public IFogConfigurationManager ConfigurationManager
		{
			get { return m_configManager; }
		}

		public IFOGFileSystem FileSystem
		{
			get { return m_fileSytem; }
		}

		public int ProjectsCount
		{
			get { return m_serverWorkspace.Count; }
		}

		public ICalveNia CurrentProject
		{
			get { return m_currentProject; }
			private set
			{
				try
				{
					if (value != null)
					{
						// The setter swaps the local project for the instance held in the server
						// list. If no server project matches, CurrentProject becomes null. A null
						// value leaves the current project as it is.
						string serverPath = GetServerPathFromLocalProject(value);

						// Get server project (not a copy)
						ICalveNia serverProject = GetProject(serverPath);
						m_currentProject = serverProject;
					}
				}
				catch (Exception exc)
				{
					// Ignore
				}
			}
		}

		public void OpenProject(ICalveNia project)
		{
			CurrentProject = project;
		}

		/// <summary>
		/// The project is deleted on disk first. It stays in the list if DeleteProject throws.
		/// </summary>
		public void DeleteProject(ICalveNia project)
		{
			project.DeleteProject();
			m_serverWorkspace.Remove(project);
		}

		public void RemoveProjectFromProjectList(ICalveNia project)
		{
			// Do nothing
		}

		public bool Contains(ICalveNia project)
		{
			return project != null && Contains(project.MxdFilePath);
		}

		public bool Contains(string mxdFileName)
		{
			try
			{
				for (int i = 0; i < m_serverWorkspace.Count; i++)
				{
					if (m_serverWorkspace[i].MxdFilePath == mxdFileName)
					{
						return true;
					}
				}
			}
			catch (Exception exc)
			{
				// Ignore
			}

			return false;
		}

		/// <summary>
		/// Check if tested project can be uplodaded into the workspace
		/// </summary>
		/// <param name="testProject">Project to be tested</param>
		/// <returns></returns>
		public bool CanUploadProject(ICalveNia testProject)
		{
			try
			{
				ICalveNia serverProject = GetProject(GetServerPathFromLocalProject(testProject));

				string projectVersion = testProject.Metadata.Version;
				string serverProjectVersion = serverProject.Metadata.Version;

				// Project version has to be "master" and server project version has to be "copy"
				return projectVersion == "Master"
				&& serverProjectVersion == "Copy";
			}
			catch (Exception exc) { }

			return false;
		}

		/// <summary>
		/// Get version of the project's copy on the server
		/// </summary>
		/// <param name="testProject">Project to be tested</param>
		/// <returns></returns>
		public string ServerProjectVersion(ICalveNia testProject)
		{
			try
			{
				ICalveNia serverProject = GetProject(GetServerPathFromLocalProject(testProject));
				return serverProject.Metadata.Version;
			}
			catch (Exception exc)
			{
				// Ignore
			}

			return null;
		}

		public ICalveNia GetProject(int index)
		{
			// An out-of-range index gives null, not an exception.
			if (index <= -1 || index >= m_serverWorkspace.Count)
			{
				return null;
			}

			return m_serverWorkspace[index];
		}

		public int GetProjectIndex(ICalveNia testProject)
		{
			for (int i = 0; i < m_serverWorkspace.Count; i++)
			{
				ICalveNia project = m_serverWorkspace[i];
				// Projects are matched by exact, case-sensitive MXD path, in the same way
				// throughout the repository.
				if (project.MxdFilePath == testProject.MxdFilePath)
				{
					return i;
				}
			}

			return -1;
		}

		public int GetProjectIndex(string mxdFilePath)
		{
			for (int i = 0; i < m_serverWorkspace.Count; i++)
			{
				ICalveNia project = m_serverWorkspace[i];
				if (project.MxdFilePath == mxdFilePath)
				{
					return i;
				}
			}

			return -1;
		}

		public ICalveNia GetProject(string mxdFilePath)
		{
			return m_serverWorkspace.FirstOrDefault(t => t.MxdFilePath == mxdFilePath);
		}

		/// <summary>
		/// Reload repository (load all shared projects)
		/// </summary>
		/// <param name="serverDir">Path to OPAC server</param>
		/// <param name="workspacePath">Path to user workspace</param>
		/// <returns>True if server path is not null and is existing path</returns>
		public bool ReloadServerWorkspace(DirectoryInfo serverDir, string workspacePath)
		{
			try
			{
				m_serverDir = serverDir;
				m_workspacePath = workspacePath;
				// Nothing is loaded unless the server folder exists and a workspace path is set.
				// Any failure clears both paths and returns false.
				if (m_serverDir != null && m_serverDir.Exists && string.IsNullOrEmpty(m_workspacePath) == false)
				{
					System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

					// Clear repository before loading new projects
					if (m_serverWorkspace.Count != 0)
					{
						m_serverWorkspace.Clear();
						// The old project objects are released before a full rebuild of the list.
						// That rebuild can hold many ArcObjects-backed projects at once.
						GC.Collect();
					}

					// Get all city catalogues
					DirectoryInfo[] cityCatalogues = m_fileSytem.GetAllCityFolders(ServerDir.FullName);

					// Check if there are any city catalogues
					if (cityCatalogues != null)
					{
						// Create a collection of mxds in folder
						List<string> mxdFilesPaths = new List<string>();

						// Iterate through city catalogs
						foreach (DirectoryInfo cityCatalogue in cityCatalogues)
						{
							// Get all model catalogues in the city catalogue
							DirectoryInfo[] modelCatalogues = m_fileSytem.GetAllModelCatalogueFolders(cityCatalogue);

							// Check if this catalogue is not null
							if (modelCatalogues != null)
							{
								// Iterate through model catalogues
								foreach (DirectoryInfo modelCatalogue in modelCatalogues)
								{
									// Get all projects in this model catalogue
									DirectoryInfo[] projectsCatalogues = m_fileSytem.GetSubFolders(modelCatalogue, "");

									// Check if there are any projects in this catalogue
									if (projectsCatalogues != null)
									{
										// Iterate through all the projects
										foreach (DirectoryInfo projectCatalogue in projectsCatalogues)
										{
											// Add it to the projects collection
											mxdFilesPaths.Add(Path.Combine(projectCatalogue.FullName, projectCatalogue.Name + ".mxd"));
											// The wait cursor is set again for each project
											// folder, because other UI work during a long scan can
											// put the cursor back.
											System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
										}
									}
								}
							}
						}

						// Check projects count
						if (mxdFilesPaths.Count > 0)
						{
							// Load project using background worker
							CalveNiaLoader projectLoader = new CalveNiaLoader(m_configManager, this, mxdFilesPaths);
							// A result other than -1 from the loader is taken to mean that some of
							// the queued projects failed to load, and the user gets a warning.
							// Even then the method goes on to return true.
							int hWnd = projectLoader.StartProcess(Resources.SERVER_REPOSITORY_LOADING_SERVER_SIDE_PROJECTS);
							if (hWnd != -1)
							{
								CommonUtils.ShowWarningMessage(CommonUtils.GetWin32ApplicationWnd(m_configManager.Application.hWnd), Resources.NOT_ALL_PROJECTS_HAS_BEEN_LOADED);
							}
						}
					}

					return true;
				}
			}
			catch (Exception exc)
			{
				// Clear contents
			}

			m_serverDir = null;
			m_workspacePath = null;
			return false;
		}

		/// <summary>
		/// Load a specific project
		/// </summary>
		/// <param name="mxdFilePath">Project path</param>
		public void LoadProject(string mxdFilePath)
		{
			// Get project directory
			string projectPath = Path.GetDirectoryName(mxdFilePath);

			// The folder structure is checked before the metadata is read. Either failure throws,
			// and the project is not added.
			if (m_fileSytem.IsProjectDirectoryStructureConsistent(mxdFilePath) == false)
			{
				throw new InconsistentProjectException(Resources.INCONSISTENT_PROJECT_FILE_STRUCTURE);
			}

			ICalveNiaMetadata metadata = new CalveNiaMetadata(projectPath, m_configManager);
			ProjectTypes projectEngine = metadata.GetEngineTypeFromMetadata();

			if (projectEngine != ProjectTypes.Undefined)
			{
				m_serverWorkspace.Add(m_configManager.CreateProjectObject(projectEngine, mxdFilePath, metadata));
			}
			else
			{
				throw new FOGException(Resources.ERROR_CANT_CREATE_NEW_PROJECT);
			}
		}

		public bool ContainsByTheSamePath(ICalveNia testProject, string newModelName)
		{
			try
			{
				// This tests whether a project already exists on the server at the path it would
				// take under the new model name.
				DirectoryInfo projectPath = new FileInfo(GetServerPathFromLocalProject(testProject, newModelName)).Directory;
				return m_fileSytem.IsProjectDirectoryStructureConsistent(projectPath);
			}
			catch (Exception exc) { }

			return false;
		}

		public bool EqualGUIDs(ICalveNia testProject1, ICalveNia testProject2)
		{
			try
			{
				// Two projects with null metadata GUIDs compare as equal. A null project or null
				// metadata gives false.
				return testProject1.Metadata.ProjectGuid == testProject2.Metadata.ProjectGuid;
			}
			catch (Exception exc) { }

			return false;
		}

		/// <summary>
		/// Convert project path in repository to local path, depending on workspace path
		/// </summary>
		/// <param name="serverProject">Project in the repository</param>
		/// <returns></returns>
		public string GetLocalPathFromServerProject(ICalveNia serverProject)
		{
			try
			{
				if (serverProject != null && m_workspacePath != null && m_workspacePath.Length != 0 && m_serverDir != null)
				{
					string localProjectPath = serverProject.MxdFilePath;
					// Replace swaps every occurrence of the server root, with a case-sensitive
					// match. With server \\srv\fog and workspace C:\ws,
					// \\srv\fog\Prague\M1\P\P.mxd becomes C:\ws\Prague\M1\P\P.mxd.
					localProjectPath = localProjectPath.Replace(m_serverDir.FullName, m_workspacePath);
					return localProjectPath;
				}
			}
			catch (Exception exc)
			{
				if (serverProject != null)
				{
					// The FOGException is built and then dropped, not thrown. The caller still
					// gets null.
					new FOGException(string.Format(Resources.SERVER_REPOSITORY_CANT_CONVERT_TO_LOCAL_PATH, serverProject.MxdFilePath), exc, true);
				}
				else
				{
					new FOGException(Resources.SERVER_REPOSITORY_MISSING_SERVER_PROJECT, exc, true);
				}
			}

			return null;
		}

		/// <summary>
		/// Convert project local path to path on the server
		/// </summary>
		/// <param name="testProject">Project opened locally</param>
		/// <param name="newModelName">Name of the new model name</param>
		/// <returns></returns>
		public string GetServerPathFromLocalProject(ICalveNia testProject, string newModelName = "")
		{
			try
			{
				if (testProject != null && m_workspacePath != null && m_workspacePath.Length != 0 && m_serverDir != null)
				{
					// Get all the path
					string projectPath = testProject.MxdFilePath;

					// Replace all occurrences of the workspace path with server path
					projectPath = projectPath.Replace(m_workspacePath, m_serverDir.FullName);

					// See if we're exporting a project with a new name
					// If so, just update the mxd path to contain the new name
					if (String.IsNullOrEmpty(newModelName) == false)
					{
						string oldModelName = ((ICalveNiaWorkspaceLocation) testProject.Metadata).ModelName;
						// Only the trailing "\model\model.mxd" part is renamed. For example,
						// ...\Old\Old.mxd with newModelName "New" becomes ...\New\New.mxd. If the
						// folder and the file don't both carry the model name, nothing changes.
						projectPath = projectPath.Replace("\\" + oldModelName + "\\" + oldModelName + ".mxd", "\\" + newModelName + "\\" + newModelName + ".mxd");
					}

					return projectPath;
				}
			}
			catch (Exception exc)
			{
				if(testProject != null)
				{
					new FOGException(string.Format(Resources.SERVER_REPOSITORY_CANT_CONVERT_TO_SERVER_PATH, testProject.MxdFilePath), exc, true);
				}
				else
				{
					new FOGException(Resources.SERVER_REPOSITORY_MISSING_LOCAL_PROJECT, exc, true);
				}
			}

			return null;
		}
	}
}
