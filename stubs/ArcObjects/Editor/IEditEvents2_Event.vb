' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents2_Event.

Namespace ESRI.ArcGIS.Editor
    ''' <summary>
    ''' Only six events; ArcObjects also declares OnCurrentLayerChanged.
    ''' </summary>
    <ComVisible(False)>
    Public Interface IEditEvents2_Event
        Event OnStartOperation As IEditEvents2_OnStartOperationEventHandler
        Event BeforeStopOperation As IEditEvents2_BeforeStopOperationEventHandler
        Event OnStopOperation As IEditEvents2_OnStopOperationEventHandler
        Event BeforeStopEditing As IEditEvents2_BeforeStopEditingEventHandler
        Event OnAbort As IEditEvents2_OnAbortEventHandler
        Event OnSaveEdits As IEditEvents2_OnSaveEditsEventHandler
    End Interface
End Namespace
