' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents2_BeforeStopOperationEventHandler.

Namespace ESRI.ArcGIS.Editor
    Public Delegate Sub IEditEvents2_BeforeStopOperationEventHandler()
End Namespace
