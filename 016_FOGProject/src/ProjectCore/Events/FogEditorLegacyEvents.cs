using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using Fog.LegacySupport.Intefaces;
using System;
using System.Diagnostics;

namespace FOG.Project.ProjectCore.Events
{
    /// <summary>
    /// Fog Editor Legacy events.
    /// </summary>
    internal class FogEditorLegacyEvents : IFogEditorEvents, IFogEditorEventsConsumer, IDisposable
    {
        /// <summary> The m_emitter </summary>
        private IFogEditorEventsEmitter m_emitter;
        /// <summary> The m_fog extension </summary>
        private IFogExtension m_fogExtension;
        /// <summary> The m_editor </summary>
        private IEditor m_editor;

        /// <summary>
        /// Initializes a new instance of the <see cref="FogEditorLegacyEvents"/> class.
        /// </summary>
        /// <param name="emitter">  The emitter.  </param>
        /// <param name="extension">The fog extension.</param>
        /// <param name="editor">   The editor.   </param>
        public FogEditorLegacyEvents(IFogEditorEventsEmitter emitter, IFogExtension extension, IEditor editor)
        {
            // Fields are assigned before subscribing because the emitter may raise an event at
            // once, and the handlers read m_fogExtension and m_editor through CanHandleEvent.
            this.m_editor = editor;
            this.m_fogExtension = extension;
            this.m_emitter = emitter;
            // This object is registered as the emitter's consumer, and it disposes the emitter in
            // Dispose, so it owns the emitter's lifetime.
            this.m_emitter.Subscribe(this);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="FogEditorLegacyEvents"/> class.
        /// </summary>
        ~FogEditorLegacyEvents()
        {
            // Finalizer path: managed objects such as the emitter may already be finalized, so
            // only the references are dropped.
            this.Dispose(false);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="FogEditorLegacyEvents"/> class.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="FogEditorLegacyEvents"/> class.
        /// </summary>
        /// <param name="disposing">Indicates whether managed resources are released.</param>
        private void Dispose(bool disposing)
        {
            // The emitter is disposed only on an explicit Dispose or Release, never from the
            // finalizer.
            if (disposing)
            {
                if (this.m_emitter != null)
                {
                    ((IDisposable)this.m_emitter).Dispose();
                }

                // Suppress the call to the class's finalizer (destructor) since this method
                // has already released resources.
                GC.SuppressFinalize(this);
            }

            // References are cleared on both paths. After disposal, no consumer callback reaches
            // subscribers: if a handler is attached, the CanHandleEvent check throws and the catch
            // block traces the error.
            this.m_emitter = null;
            this.m_editor = null;
            this.m_fogExtension = null;
        }

        #region IFogEditorEventsConsumer Members

        /// <summary>
        /// Called when [undo].
        /// </summary>
        void IFogEditorEventsConsumer.OnUndo()
        {
            // Every consumer callback follows the same rule. Subscribers are invoked only when at
            // least one is attached and CanHandleEvent is true, and any exception is traced and
            // never passed back to the emitter.
            try
            {
                // The subscriber check comes first, so with no subscribers the extension and
                // workspace are never queried.
                if (this.OnUndo != null && this.CanHandleEvent)
                {
                    this.OnUndo();
                }
            }
            catch (Exception ex)
            {
                // An exception from one handler stops the remaining handlers in the invocation
                // list for this event. It is swallowed here so the editing session that raised the
                // event keeps going.
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [redo].
        /// </summary>
        void IFogEditorEventsConsumer.OnRedo()
        {
            try
            {
                if (this.OnRedo != null && this.CanHandleEvent)
                {
                    this.OnRedo();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [selection changed].
        /// </summary>
        void IFogEditorEventsConsumer.OnSelectionChanged()
        {
            try
            {
                if (this.OnSelectionChanged != null && this.CanHandleEvent)
                {
                    this.OnSelectionChanged();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [start editing].
        /// </summary>
        void IFogEditorEventsConsumer.OnStartEditing()
        {
            try
            {
                if (this.OnStartEditing != null && this.CanHandleEvent)
                {
                    this.OnStartEditing();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called before stop editing.
        /// </summary>
        /// <param name="save">if set to <c>true</c> [save].</param>
        void IFogEditorEventsConsumer.BeforeStopEditing(bool save)
        {
            try
            {
                // The delegate is copied to a local first, so a subscriber removed between the
                // null check and the call cannot cause a null invocation. Most other callbacks
                // read the event field twice.
                IFOGEditorEvents_BeforeStopEditingEventHandler before = this.BeforeStopEditing;
                if (before != null && this.CanHandleEvent)
                {
                    // The save flag is passed through unchanged: true when the session is stopping
                    // with a save, false when edits are being discarded.
                    before(save);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [stop editing].
        /// </summary>
        /// <param name="save">if set to <c>true</c> [save].</param>
        void IFogEditorEventsConsumer.OnStopEditing(bool save)
        {
            try
            {
                if (this.OnStopEditing != null && this.CanHandleEvent)
                {
                    // The save flag is forwarded as received from the emitter.
                    this.OnStopEditing(save);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [save edits].
        /// </summary>
        void IFogEditorEventsConsumer.OnSaveEdits()
        {
            try
            {
                // This uses the same local-copy pattern as BeforeStopEditing.
                IFOGEditorEvents_OnSaveEditsEventHandler after = this.OnSaveEdits;
                if (after != null && this.CanHandleEvent)
                {
                    after();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [change feature].
        /// </summary>
        /// <param name="involvedObject">The involved object.</param>
        void IFogEditorEventsConsumer.OnChangeFeature(IObject involvedObject)
        {
            try
            {
                if (this.OnChangeFeature != null && this.CanHandleEvent)
                {
                    // The edited object is passed on as is. A null object is forwarded without any
                    // check.
                    this.OnChangeFeature(involvedObject);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [create feature].
        /// </summary>
        /// <param name="involvedObject">The involved object.</param>
        void IFogEditorEventsConsumer.OnCreateFeature(IObject involvedObject)
        {
            try
            {
                if (this.OnCreateFeature != null && this.CanHandleEvent)
                {
                    // The created object is forwarded as received. No filtering is done here
                    // beyond the workspace check.
                    this.OnCreateFeature(involvedObject);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [delete feature].
        /// </summary>
        /// <param name="involvedObject">The involved object.</param>
        void IFogEditorEventsConsumer.OnDeleteFeature(IObject involvedObject)
        {
            try
            {
                if (this.OnDeleteFeature != null && this.CanHandleEvent)
                {
                    // The deleted object is forwarded as received. Subscribers get it while the
                    // delete event is still being raised.
                    this.OnDeleteFeature(involvedObject);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [start operation].
        /// </summary>
        void IFogEditorEventsConsumer.OnStartOperation()
        {
            try
            {
                if (this.OnStartOperation != null && this.CanHandleEvent)
                {
                    this.OnStartOperation();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called before stop operation.
        /// </summary>
        void IFogEditorEventsConsumer.BeforeStopOperation()
        {
            try
            {
                // The Before/On/Abort operation callbacks are relayed independently. No pairing of
                // start and stop operations is tracked here.
                if (this.BeforeStopOperation != null && this.CanHandleEvent)
                {
                    this.BeforeStopOperation();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [stop operation].
        /// </summary>
        void IFogEditorEventsConsumer.OnStopOperation()
        {
            try
            {
                if (this.OnStopOperation != null && this.CanHandleEvent)
                {
                    this.OnStopOperation();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called when [abort operation].
        /// </summary>
        void IFogEditorEventsConsumer.OnAbortOperation()
        {
            try
            {
                if (this.OnAbortOperation != null && this.CanHandleEvent)
                {
                    this.OnAbortOperation();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        #endregion IFogEditorEventsConsumer Members

        #region IFogEditorEvents Members

        /// <summary>
        /// Occurs when [on undo].
        /// </summary>
        public event IFOGEditorEvents_OnUndoEventHandler OnUndo;

        /// <summary>
        /// Occurs when [on redo].
        /// </summary>
        public event IFOGEditorEvents_OnRedoEventHandler OnRedo;

        /// <summary>
        /// Occurs when [on selection changed].
        /// </summary>
        public event IFOGEditorEvents_OnSelectionChangedEventHandler OnSelectionChanged;

        /// <summary>
        /// Occurs when [on start editing].
        /// </summary>
        public event IFOGEditorEvents_OnStartEditingEventHandler OnStartEditing;

        /// <summary>
        /// Occurs before [on stop editing].
        /// </summary>
        public event IFOGEditorEvents_BeforeStopEditingEventHandler BeforeStopEditing;

        /// <summary>
        /// Occurs when [on stop editing].
        /// </summary>
        public event IFOGEditorEvents_OnStopEditingEventHandler OnStopEditing;

        /// <summary>
        /// Occurs when [on save edits].
        /// </summary>
        public event IFOGEditorEvents_OnSaveEditsEventHandler OnSaveEdits;

        /// <summary>
        /// Occurs when [on change feature].
        /// </summary>
        public event IFOGEditorEvents_OnChangeFeatureEventHandler OnChangeFeature;

        /// <summary>
        /// Occurs when [on create feature].
        /// </summary>
        public event IFOGEditorEvents_OnCreateFeatureEventHandler OnCreateFeature;

        /// <summary>
        /// Occurs when [on delete feature].
        /// </summary>
        public event IFOGEditorEvents_OnDeleteFeatureEventHandler OnDeleteFeature;

        /// <summary>
        /// Occurs when [on start operation].
        /// </summary>
        public event IFOGEditorEvents_OnStartOperationEventHandler OnStartOperation;

        /// <summary>
        /// Occurs before [on stop operation].
        /// </summary>
        public event IFOGEditorEvents_BeforeStopOperationEventHandler BeforeStopOperation;

        /// <summary>
        /// Occurs when [on stop operation].
        /// </summary>
        public event IFOGEditorEvents_OnStopOperationEventHandler OnStopOperation;

        /// <summary>
        /// Occurs when [on abort operation].
        /// </summary>
        public event IFOGEditorEvents_OnAbortOperationEventHandler OnAbortOperation;

        /// <summary>
        /// Releases this instance.
        /// </summary>
        public void Release()
        {
            // Release is the public teardown entry on the events interface. It behaves exactly
            // like Dispose and also suppresses finalization.
            this.Dispose();
        }

        #endregion IFogEditorEvents Members

        #region Init

        /// <summary>
        /// Gets a value indicating whether this <see cref="FogEditorLegacyEvents"/> can handle this event.
        /// </summary>
        private bool CanHandleEvent
        {
            get
            {
                // Both conditions must hold. Enabled is checked first, so the project and
                // workspace lookup only runs when the extension is enabled.
                return this.m_fogExtension.Enabled && this.IsFogWorkspace;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is fog workspace.
        /// </summary>
        private bool IsFogWorkspace
        {
            get
            {
                // With no editor or extension, no session can be matched to a project, so every
                // event is dropped.
                if (this.m_editor == null ||
                    this.m_fogExtension == null)
                {
                    return false;
                }

                // The current project is read on each event rather than cached, so switching
                // projects changes which sessions are relayed.
                ICalveNia project = this.m_fogExtension.ProjectRepository.CurrentProject;

                // Events pass only when a project is open and the editor's edit workspace matches
                // that project's structure workspace. No open project, or edits in any other
                // geodatabase, means the event is dropped.
                return project != null && GdbUtils.Equals(project.Structure.Workspace, this.m_editor.EditWorkspace);
            }
        }

        #endregion Init
    }
}
