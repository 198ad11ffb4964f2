/*
 * Stamps a project's last-modified metadata whenever edits or the map document are saved. Setting
 * Repository attaches a handler to its current-project-changed event. The first time that event
 * fires, the extension is taken from the repository's configuration manager and the editor and
 * document save events are subscribed. Each save event goes to MarkCurrentProjectModified. When
 * the repository reports no current project but the open document is still the last opened
 * project's file, that last project is stamped instead. Dispose removes the save handlers and, by
 * clearing Repository, the change handler.
 */
using System;
using System.Diagnostics;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement
{
    internal class CalveNiaLastModifiedUpdater : IDisposable
    {
        private ICalveNiaRepository m_repository;

        ~CalveNiaLastModifiedUpdater()
        {
            Dispose(false);
        }

        public ApplicationContext Context { get; set; }
        public ICalveNiaRepository Repository
        {
            get { return m_repository; }
            set
            {
                // The handler is removed from the old repository before the swap, so each
                // repository holds at most one handler from this object; assigning null just
                // detaches it.
                if (m_repository != null)
                    m_repository.OnCurrentProjectChanged -= RepositoryOnOnCurrentProjectChanged;
                m_repository = value;
                if (m_repository != null)
                    m_repository.OnCurrentProjectChanged += RepositoryOnOnCurrentProjectChanged;
            }
        }
        private IFogExtension Extension { get; set; }
        private ICalveNia LastOpenedProject { get; set; }

        private void RepositoryOnOnCurrentProjectChanged()
        {
            // Only non-null projects are remembered, so a later save can still be attributed after
            // the repository reports no current project.
            if (Repository.CurrentProject != null)
                LastOpenedProject = Repository.CurrentProject;
            // Extension is captured and the save handlers are added only while Extension is null,
            // which prevents duplicate subscriptions on later project changes.
            if (Extension == null)
            {
                Extension = Repository.ConfigurationManager.Extension;
                SubscribeToProjectModifyingEvents();
            }
        }
        private void SubscribeToProjectModifyingEvents()
        {
            Extension.Editor.EditorEvents.OnSaveEdits += EditorEventsOnOnSaveEdits;
            Extension.Editor.EditorEvents.OnStopEditing += EditorEventsOnOnStopEditing;
            Extension.DocumentEvents.SaveDocument += DocumentEventsOnSaveDocument;
        }
        private void UnsubscribeFromProjectModifyingEvents()
        {
            if (Extension == null) return;
            // Failures while detaching are only traced, so Dispose still goes on to clear
            // Extension and Repository.
            try
            {
                Extension.Editor.EditorEvents.OnSaveEdits -= EditorEventsOnOnSaveEdits;
                Extension.Editor.EditorEvents.OnStopEditing -= EditorEventsOnOnStopEditing;
                Extension.DocumentEvents.SaveDocument -= DocumentEventsOnSaveDocument;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        private void EditorEventsOnOnStopEditing(bool save)
        {
            // An edit session stopped without saving leaves the timestamp untouched.
            if (!save) return;
            MarkCurrentProjectModified();
        }
        private void EditorEventsOnOnSaveEdits()
        {
            MarkCurrentProjectModified();
        }
        private void DocumentEventsOnSaveDocument(object sender, EventArgs eventArgs)
        {
            MarkCurrentProjectModified();
        }
        private void MarkCurrentProjectModified()
        {
            // Errors are shown to the user through Context instead of propagating into the host's
            // event.
            try
            {
                var currentProject = Repository.CurrentProject;
                if (IsCurrentProjectClosedButNotUnloaded(currentProject))
                    currentProject = LastOpenedProject;

                if (currentProject == null) return;
                currentProject.Metadata.SaveLastModifiedNow(true);
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
        /// <summary>
        /// True only when there is no current project, a project was opened before, and the
        /// configuration manager's current document path equals that project's file path.
        /// </summary>
        private bool IsCurrentProjectClosedButNotUnloaded(ICalveNia currentProject)
        {
            return currentProject == null
                && LastOpenedProject != null
                && Repository.ConfigurationManager.CurrentMxdFile == LastOpenedProject.MxdFilePath;
        }

        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// The finalizer passes false, so only an explicit Dispose removes the save handlers. Both
        /// paths null Repository through its setter, which also detaches the change handler.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
                UnsubscribeFromProjectModifyingEvents();
            }
            Extension = null;
            Repository = null;
        }
    }
}
