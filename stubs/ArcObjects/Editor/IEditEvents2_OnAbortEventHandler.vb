' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents2_OnAbortEventHandler.

Namespace ESRI.ArcGIS.Editor
    Public Delegate Sub IEditEvents2_OnAbortEventHandler()
End Namespace
