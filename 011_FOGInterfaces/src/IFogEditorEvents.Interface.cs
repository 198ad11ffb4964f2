
/*
 * Publishes editor events as delegate-typed events: undo and redo, selection change, start,
 * before-stop and stop of editing, saving, feature change, creation and deletion, and start,
 * before-stop, stop and abort of an edit operation, with Release declared next to them.
 */
namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogEditorEvents.
  /// </summary>
  public interface IFogEditorEvents
  {
    event IFOGEditorEvents_OnUndoEventHandler OnUndo;

    event IFOGEditorEvents_OnRedoEventHandler OnRedo;

    event IFOGEditorEvents_OnSelectionChangedEventHandler OnSelectionChanged;

    event IFOGEditorEvents_OnStartEditingEventHandler OnStartEditing;

    event IFOGEditorEvents_BeforeStopEditingEventHandler BeforeStopEditing;    

    event IFOGEditorEvents_OnStopEditingEventHandler OnStopEditing;

    event IFOGEditorEvents_OnSaveEditsEventHandler OnSaveEdits;

    event IFOGEditorEvents_OnChangeFeatureEventHandler OnChangeFeature;

    event IFOGEditorEvents_OnCreateFeatureEventHandler OnCreateFeature;

    event IFOGEditorEvents_OnDeleteFeatureEventHandler OnDeleteFeature;

    event IFOGEditorEvents_OnStartOperationEventHandler OnStartOperation;
    
    event IFOGEditorEvents_BeforeStopOperationEventHandler BeforeStopOperation;

    event IFOGEditorEvents_OnStopOperationEventHandler OnStopOperation;

    event IFOGEditorEvents_OnAbortOperationEventHandler OnAbortOperation;
    
    /// <summary>
    /// Takes no arguments and returns nothing; the object class events interface declares a Release
    /// of the same shape.
    /// </summary>
    void Release();
  }
}
