' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents2_OnStartOperationEventHandler.

Namespace ESRI.ArcGIS.Editor
    Public Delegate Sub IEditEvents2_OnStartOperationEventHandler()
End Namespace
