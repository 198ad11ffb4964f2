' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents_Event.

Namespace ESRI.ArcGIS.Editor
    ''' <summary>
    ''' Only eight events; ArcObjects also declares OnSketchModified and OnCurrentTaskChanged.
    ''' </summary>
    <ComVisible(False)>
    Public Interface IEditEvents_Event
        Event OnSelectionChanged As IEditEvents_OnSelectionChangedEventHandler
        Event OnStartEditing As IEditEvents_OnStartEditingEventHandler
        Event OnStopEditing As IEditEvents_OnStopEditingEventHandler
        Event OnChangeFeature As IEditEvents_OnChangeFeatureEventHandler
        Event OnCreateFeature As IEditEvents_OnCreateFeatureEventHandler
        Event OnDeleteFeature As IEditEvents_OnDeleteFeatureEventHandler
        Event OnUndo As IEditEvents_OnUndoEventHandler
        Event OnRedo As IEditEvents_OnRedoEventHandler
    End Interface
End Namespace
