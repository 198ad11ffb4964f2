using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// User's history of shared projects
	/// </summary>
	internal class FOGRecentProjects : IFOGRecentProjects
	{
		/// <summary>
		/// The list keeps at most five entries, oldest first. When the list is full, the first
		/// entry is dropped before a new one is appended.
		/// </summary>
		private const int MAX_PROJECTS_COUNT = 5;
		private const string RECENT_PROJECTS_TASK_ID = "Recent projects";

		private readonly List<IFogRecentProject> m_recentProjects = new List<IFogRecentProject>();

		/// <summary>
		/// Reference to user
		/// </summary>
		private readonly IFogUser m_user;

		private bool m_initialized;

		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="user"></param>
		public FOGRecentProjects(IFogUser user)
		{
			m_user = user;
		}

		public IFogRecentProject[] GetAllProjects()
		{
			try
			{
				if (LoadSettings() == false)
				{
					return null;
				}

				IFogRecentProject[] returnValue = new IFogRecentProject[m_recentProjects.Count];
				m_recentProjects.CopyTo(returnValue, 0);
				return returnValue;
			}
			catch (Exception exc)
			{
			}

			return null;
		}

		public IFogRecentProject GetProject(int index)
		{
			try
			{
				if (LoadSettings() == false)
				{
					return null;
				}

				return m_recentProjects[index];
			}
			catch (Exception exc)
			{
			}

			return null;
		}

		public bool AddProject(IFogRecentProject newProject)
		{
			try
			{
				if (LoadSettings() == false)
				{
					return false;
				}

				// Duplicates are removed first, so re-adding an existing path moves it to the end
				// without using up a slot.
				RemoveDuplicates(newProject);

				if (m_recentProjects.Count == MAX_PROJECTS_COUNT)
				{
					m_recentProjects.RemoveAt(0);
				}

				m_recentProjects.Add(newProject);
				return SaveListIntoXml();
			}
			catch (Exception exc)
			{
			}

			return false;
		}

		public bool RemoveProjectByMxdPath(string mxdFilePath)
		{
			try
			{
				if (LoadSettings() == false)
				{
					return false;
				}

				foreach (IFogRecentProject fogRecentProject in m_recentProjects)
				{
					if (fogRecentProject.MxdFilePath == mxdFilePath)
					{
						// The method returns right after removing the entry, so the foreach never
						// goes on over the changed list.
						m_recentProjects.Remove(fogRecentProject);
                        return SaveListIntoXml();
					}
				}
			}
			catch (Exception exc)
			{
			}

			return false;
		}

		/// <summary>
		/// Load settings from file if it is not already done.
		/// </summary>
		/// <returns>True if sucessfull</returns>
		private bool LoadSettings()
		{
			try
			{
				if (m_initialized == false)
				{
					// The flag is set before loading, so a failed load is not retried. The list
					// then stays empty or partial.
					m_initialized = true;
					m_recentProjects.Clear();

					// Get task hopefully containing stored recents
					IFogTask recentProjectsTask = m_user.Settings.Tasks.GetTaskByID(RECENT_PROJECTS_TASK_ID);

					// Fetch all stored projects if possible
					if (recentProjectsTask != null)
					{
						// Iterate simple properties (holding the recent paths)
						for (int i = 0; i < recentProjectsTask.SimpleProperties.Count; i++)
						{
							// Create the new project from path
							IFogRecentProject testProject = null;
							try
							{
								testProject = new FogRecentProject(recentProjectsTask.SimpleProperties.get_PropertyValue(i));
							}
							catch (Exception exc)
							{
							}

							// Check if the project was created and if it is existing (regardless of valid GUID)
							if (testProject != null && testProject.Exists)
							{
								// Remove duplicates
								RemoveDuplicates(testProject);

								// Remove first item if there are more than five in the list
								if (m_recentProjects.Count == MAX_PROJECTS_COUNT)
								{
									m_recentProjects.RemoveAt(0);
								}

								// Add at the end of the list
								m_recentProjects.Add(testProject);
							}
						}
					}
				}

				// Save if new projects were added automatically
				return SaveListIntoXml();
			}
			catch (Exception exc)
			{
			}

			return false;
		}

		/// <summary>
		/// Remove all projects with the same mxd path
		/// </summary>
		/// <param name="testProject">Project that is tested for duplicates</param>
		private void RemoveDuplicates(IFogRecentProject testProject)
		{
			try
			{
				// Remove duplicates. Search all the list and remove duplicates if there are any.
				// I have to do this job in a loop because the list length has changed
				bool didFindSomeID;
				// The list is scanned again after every removal, because removing during a foreach
				// would break the enumerator.
				do
				{
					// Assume I won't find anything
					didFindSomeID = false;

					// Search for duplicates.
					foreach (IFogRecentProject fogRecentProject in m_recentProjects)
					{
						// Check if the current project has the same mxd path as new one
						if (fogRecentProject.MxdFilePath == testProject.MxdFilePath)
						{
							// I hace found something
							didFindSomeID = true;

							// Remove this item
							m_recentProjects.Remove(fogRecentProject);
							break;
						}
					}
				} while (didFindSomeID);
			}
			catch (Exception exc)
			{
				// Just ignore fishy results
			}
		}

		/// <summary>
		/// Save current recent projects list into xml file in user's profile
		/// </summary>
		/// <returns>True if sucessfull</returns>
		private bool SaveListIntoXml()
		{
			try
			{
				// Clear latest projects list
				m_user.RemoveAllValues(RECENT_PROJECTS_TASK_ID);

				// Add projects to the list
				long index = 0;
				foreach (IFogRecentProject fogRecentProject in m_recentProjects)
				{
					try
					{
						// Add new property
						m_user.SetValue(RECENT_PROJECTS_TASK_ID, "Project " + index, fogRecentProject.MxdFilePath);
					}
					catch
					{
						// If a write fails partway, the task is left partial and the profile is
						// not saved.
						return false;
					}

					// Increment the index
					index++;
				}

				// Save xml
				m_user.SaveSettings();
				return true;
			}
			catch (Exception exc)
			{
			}

			return false;
		}
	}
}
