' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IObjectClassEvents_Event.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Object class create, change and delete events.
    ''' </summary>
    <ComVisible(False)>
    Public Interface IObjectClassEvents_Event
        Event OnCreate As IObjectClassEvents_OnCreateEventHandler
        Event OnChange As IObjectClassEvents_OnChangeEventHandler
        Event OnDelete As IObjectClassEvents_OnDeleteEventHandler
    End Interface
End Namespace
