' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents2_BeforeStopEditingEventHandler.

Namespace ESRI.ArcGIS.Editor
    Public Delegate Sub IEditEvents2_BeforeStopEditingEventHandler(save As Boolean)
End Namespace
