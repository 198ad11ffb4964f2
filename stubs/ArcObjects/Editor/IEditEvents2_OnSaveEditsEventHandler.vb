' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents2_OnSaveEditsEventHandler.

Namespace ESRI.ArcGIS.Editor
    Public Delegate Sub IEditEvents2_OnSaveEditsEventHandler()
End Namespace
