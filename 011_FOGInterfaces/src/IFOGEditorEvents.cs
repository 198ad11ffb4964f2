/*
 * Declares handler types for editing events. These cover starting and stopping an edit session;
 * starting, stopping and aborting operations; undo, redo and saves; selection changes; and the
 * creation, change or deletion of a geodatabase object.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// Both stop-editing handlers receive a bool save flag, and the three feature handlers receive
    /// the affected IObject.
    /// </summary>
    public delegate void IFOGEditorEvents_BeforeStopEditingEventHandler(bool save);
    public delegate void IFOGEditorEvents_BeforeStopOperationEventHandler();
    public delegate void IFOGEditorEvents_OnAbortOperationEventHandler();
    public delegate void IFOGEditorEvents_OnChangeFeatureEventHandler(IObject obj);
    public delegate void IFOGEditorEvents_OnCreateFeatureEventHandler(IObject obj);
    public delegate void IFOGEditorEvents_OnDeleteFeatureEventHandler(IObject obj);
    public delegate void IFOGEditorEvents_OnRedoEventHandler();
    public delegate void IFOGEditorEvents_OnSaveEditsEventHandler();
    public delegate void IFOGEditorEvents_OnSelectionChangedEventHandler();
    public delegate void IFOGEditorEvents_OnStartEditingEventHandler();
    public delegate void IFOGEditorEvents_OnStartOperationEventHandler();
    public delegate void IFOGEditorEvents_OnStopEditingEventHandler(bool save);
    public delegate void IFOGEditorEvents_OnStopOperationEventHandler();
    public delegate void IFOGEditorEvents_OnUndoEventHandler();
}
