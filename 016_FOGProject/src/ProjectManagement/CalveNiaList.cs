/*
 * Keeps projects keyed by their document file path and tracks which one is current. Adding a
 * project whose path is already listed reloads the existing entry's metadata instead of adding a
 * duplicate. Setting CurrentProject to a listed project loads it, closes the previous one and
 * raises OnCurrentProjectChanged. Setting null closes the current project, clears it and raises
 * the event. The class is serializable, but the event field is excluded from serialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement
{
    [Serializable]
    internal sealed class CalveNiaList
    {
        private ICalveNia m_currentProject;

        public CalveNiaList()
        {
            Projects = new List<ICalveNia>();
        }
        public IList<ICalveNia> Projects { get; private set; }

        /// <summary>
        /// Null entries are skipped and paths are compared ordinally and case-sensitively. Returns
        /// the first match, or null.
        /// </summary>
        public ICalveNia GetProject(string mxdFilePath)
        {
            return Projects.FirstOrDefault(project
                                           => project != null && string.Equals(project.MxdFilePath, mxdFilePath));
        }
        public bool Contains(ICalveNia project)
        {
            return project != null && Contains(project.MxdFilePath);
        }
        public bool Contains(string mxdFileName)
        {
            return GetProject(mxdFileName) != null;
        }

        public bool IsWorkspace { get; set; }
        public void AddProject(ICalveNia project)
        {
            if (project == null)
                throw new ArgumentNullException("project");

            var existingProject = GetProject(project.MxdFilePath);
            if (existingProject == null)
            {
                // A new project's metadata is updated with the list's workspace flag before it is
                // stored.
                project.Metadata.Update(IsWorkspace, false);
                Projects.Add(project);
            }
            else 
                existingProject.Metadata.Reload();
        }
        public void DeleteProject(ICalveNia project)
        {
            if (project == null)
                throw new ArgumentNullException("project");

            // A failed delete is tolerated when the project directory is gone or holds no files.
            // Otherwise the error is rethrown and the project stays in the list.
            try
            {
                project.DeleteProject();
            }
            catch (Exception)
            {
                if (Directory.Exists(project.ProjectPath) && Directory.GetFiles(project.ProjectPath).Length > 0)
                    throw;
            }
            Projects.Remove(project);
        }
        public void Clear()
        {
            // Clear sets the field directly, so the current project is not closed and no change
            // event is raised.
            Projects.Clear();
            AssignCurrentProject(null);
        }

        public int ProjectsCount
        {
            get { return Projects.Count; }
        }
        public ICalveNia CurrentProject
        {
            get { return m_currentProject; }
            set
            {
                if (value == null)
                    UnloadCurrentProject();
                else
                    LoadNewProject(value);
            }
        }
        private void AssignCurrentProject(ICalveNia project)
        {
            m_currentProject = project;
        }
        private void UnloadCurrentProject()
        {
            if (CurrentProject != null)
                CurrentProject.CloseProject();
            AssignCurrentProject(null);
            CurrentProjectChanged();
        }
        private void LoadNewProject(ICalveNia project)
        {
            // Ignores the project that is already current and any project whose path is not in the
            // list. In both cases state is unchanged and no event fires.
            if (project.Equals(CurrentProject) || !Contains(project))
                return;

            // The new project is loaded before the old one is closed, so if loading throws, the
            // previous project stays current.
            project.UpdateProjectUiCulture();
            project.LoadProject();
            if (m_currentProject != null)
                m_currentProject.CloseProject();
            AssignCurrentProject(project);
            CurrentProjectChanged();
        }
        private void CurrentProjectChanged()
        {
            var handler = OnCurrentProjectChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        [field: NonSerialized]
        public event EventHandler OnCurrentProjectChanged;
    }
}
