/*
 * A COM-visible, disposable callback contract for edit-session events. It covers undo and redo,
 * selection changes, starting and stopping editing, saved edits, create, change and delete of
 * single objects, and the start, stop and abort of edit operations.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using System;
    using System.Runtime.InteropServices;
    using ESRI.ArcGIS.Geodatabase;
    
    
    [GuidAttribute("B0BFD5AE-57F2-4CBF-B952-3AC973D00A2C")]
    [ComVisible(true)]
    public interface IFogEditorEventsConsumer : IDisposable {
        void OnUndo();
        void OnRedo();
        void OnSelectionChanged();
        void OnStartEditing();
        /// <summary>
        /// The same save flag reaches both the before and the after stop-editing callbacks.
        /// </summary>
        void BeforeStopEditing(bool save);
        void OnStopEditing(bool save);
        void OnSaveEdits();
        void OnChangeFeature(IObject involvedObject);
        void OnCreateFeature(IObject involvedObject);
        void OnDeleteFeature(IObject involvedObject);
        void OnStartOperation();
        void BeforeStopOperation();
        void OnStopOperation();
        void OnAbortOperation();
    }
}
