using ESRI.ArcGIS.Editor;

namespace Fog.LegacySupport.Events
{
    internal sealed partial class FogEditorEventsEmitter
    {
        public FogEditorEventsEmitter(IEditor editor)
        {
            m_editor = editor;
            AddEvents();
        }

        /// <summary>
        /// Hooks the editor's edit-session and edit-operation events to the forwarding handlers.
        /// </summary>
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

        private void Release()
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
        }
    }
}
