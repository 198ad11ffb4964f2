' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents_OnStopEditingEventHandler.

Namespace ESRI.ArcGIS.Editor
    Public Delegate Sub IEditEvents_OnStopEditingEventHandler(save As Boolean)
End Namespace
