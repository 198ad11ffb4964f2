' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents_OnRedoEventHandler.

Namespace ESRI.ArcGIS.Editor
    Public Delegate Sub IEditEvents_OnRedoEventHandler()
End Namespace
