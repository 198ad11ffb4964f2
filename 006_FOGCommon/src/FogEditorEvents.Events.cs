namespace FOG.Common
{
  using ESRI.ArcGIS.Editor;
  using FOG.Interfaces;

  public sealed partial class FogEditorEvents
  {
    /// <summary>
    /// Follows the events of the given editor; a null editor leaves the wrapper silent.
    /// </summary>
    public FogEditorEvents(IEditor editor, IFogExtension extension)
    {
      m_editor = editor;
      m_fogExtension = extension;
      AddEvents();
    }

    private void AddEvents()
    {
      if (m_editor == null)
      {
        return;
      }

      var editEvents = (IEditEvents_Event)m_editor;
      editEvents.OnUndo += FOGEditorEvents_OnUndo;
      editEvents.OnRedo += FOGEditorEvents_OnRedo;
      editEvents.OnSelectionChanged += FOGEditorEvents_OnSelectionChanged;
      editEvents.OnStartEditing += FOGEditorEvents_OnStartEditing;
      editEvents.OnStopEditing += FOGEditorEvents_OnStopEditing;
      editEvents.OnChangeFeature += FOGEditorEvents_OnChangeFeature;
      editEvents.OnCreateFeature += FOGEditorEvents_OnCreateFeature;
      editEvents.OnDeleteFeature += FOGEditorEvents_OnDeleteFeature;

      var editEvents2 = (IEditEvents2_Event)m_editor;
      editEvents2.BeforeStopEditing += FOGEditorEvents_BeforeStopEditing;
      editEvents2.OnSaveEdits += FOGEditorEvents_OnSaveEdits;
      editEvents2.OnStartOperation += FOGEditorEvents_OnStartOperation;
      editEvents2.BeforeStopOperation += FOGEditorEvents_BeforeStopOperation;
      editEvents2.OnStopOperation += FOGEditorEvents_OnStopOperation;
      editEvents2.OnAbort += FOGEditorEvents_OnAbort;
    }

    /// <summary>
    /// Detaches the handlers from the editor; a second call does nothing.
    /// </summary>
    public void Release()
    {
      if (m_editor == null)
      {
        return;
      }

      var editEvents = (IEditEvents_Event)m_editor;
      editEvents.OnUndo -= FOGEditorEvents_OnUndo;
      editEvents.OnRedo -= FOGEditorEvents_OnRedo;
      editEvents.OnSelectionChanged -= FOGEditorEvents_OnSelectionChanged;
      editEvents.OnStartEditing -= FOGEditorEvents_OnStartEditing;
      editEvents.OnStopEditing -= FOGEditorEvents_OnStopEditing;
      editEvents.OnChangeFeature -= FOGEditorEvents_OnChangeFeature;
      editEvents.OnCreateFeature -= FOGEditorEvents_OnCreateFeature;
      editEvents.OnDeleteFeature -= FOGEditorEvents_OnDeleteFeature;

      var editEvents2 = (IEditEvents2_Event)m_editor;
      editEvents2.BeforeStopEditing -= FOGEditorEvents_BeforeStopEditing;
      editEvents2.OnSaveEdits -= FOGEditorEvents_OnSaveEdits;
      editEvents2.OnStartOperation -= FOGEditorEvents_OnStartOperation;
      editEvents2.BeforeStopOperation -= FOGEditorEvents_BeforeStopOperation;
      editEvents2.OnStopOperation -= FOGEditorEvents_OnStopOperation;
      editEvents2.OnAbort -= FOGEditorEvents_OnAbort;
      m_editor = null;
    }
  }
}
