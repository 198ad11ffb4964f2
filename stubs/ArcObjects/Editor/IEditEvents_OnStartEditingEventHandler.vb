' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents_OnStartEditingEventHandler.

Namespace ESRI.ArcGIS.Editor
    Public Delegate Sub IEditEvents_OnStartEditingEventHandler()
End Namespace
