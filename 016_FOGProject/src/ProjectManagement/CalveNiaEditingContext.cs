/*
 * Watches the ArcGIS editor for the current project. The constructor gets an editor events emitter
 * from the shared factory and subscribes to start-editing. When editing starts on a project marked
 * too old, the handler shows a warning and stops the session. Dispose must be called to
 * unsubscribe and release the emitter, because the finalizer only clears references.
 */
namespace FOG.Project.ProjectManagement
{
    using System;
    using ESRI.ArcGIS.Editor;
    using FOG.Common;
    using FOG.Common.ArcGisSystem.Events;
    using FOG.Interfaces;

    /// <summary>
    /// Context of CalveNia current editing session.
    /// </summary>
    /// <remarks>Watches CalveNia's start/stop editing.</remarks>
    public sealed class CalveNiaEditingContext : ICalveNiaEditingContext, IDisposable
    {
        /// <param name="editor">ArcGIS editor.</param>
        /// <param name="extension">The FOG extension.</param>
        public CalveNiaEditingContext(
            IEditor editor,
            IFogExtension extension)
        {
            Extension = extension;

            Editor = editor;

            // The emitter is bound to this editor and extension, and Dispose(true) releases it.
            EditorEvents = FogContextEventFactoryProvider.Default.EventsFactory
                .CreateEditorEventsEmitter(Editor, Extension);

            EditorEvents.OnStartEditing += OnStartEditing;
        }

        ~CalveNiaEditingContext()
        {
            // With false, the finalizer neither unsubscribes nor releases the emitter; it only
            // drops the references.
            Dispose(false);
        }

        private IFogExtension Extension { get; set; }

        /// <summary>
        /// Gets FOG editor event emitter.
        /// </summary>
        public IFogEditorEvents EditorEvents { get; private set; }

        private IEditor Editor { get; set; }

        private ICalveNia CurrentProject
        {
            get
            {
                // A null repository gives a null project, which makes IsEditingCurrentProject
                // false and makes OnStartEditing return early.
                if (Extension.ProjectRepository == null)
                {
                    return null;
                }

                return Extension.ProjectRepository.CurrentProject;
            }
        }

        public bool IsEditingCurrentProject
        {
            get
            {
                // True only when a project is loaded, the editor is in an edit state, and that
                // editor's workspace is the project's own workspace.
                return CurrentProject != null &&
                    Editor.EditState != esriEditState.esriStateNotEditing &&
                    GdbUtils.Equals(CurrentProject.Structure.Workspace, Editor.EditWorkspace);
            }
        }

        private void OnStartEditing()
        {
            var currentProject = CurrentProject;

            // A missing project, or one that is not too old, is left editable.
            if (currentProject == null || !currentProject.IsTooOld)
            {
                return;
            }

            CommonUtils.ShowWarningMessage(
                currentProject.OwnerHWnd,
                FOG.Common.Properties.Resources.IT_IS_NOT_ALLOWED_EDITING_OLD_PROJECT);

            // Passing false stops the session without saving edits.
            Editor.StopEditing(false);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);

                if (EditorEvents != null)
                {
                    EditorEvents.OnStartEditing -= OnStartEditing;
                    EditorEvents.Release();
                }
            }

            // These are cleared on both paths, so a second Dispose finds EditorEvents null and
            // skips the release.
            Extension = null;
            Editor = null;
            EditorEvents = null;
        }
    }
}
