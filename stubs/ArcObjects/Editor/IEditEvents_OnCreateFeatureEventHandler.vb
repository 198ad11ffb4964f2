' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents_OnCreateFeatureEventHandler.

Namespace ESRI.ArcGIS.Editor
    Public Delegate Sub IEditEvents_OnCreateFeatureEventHandler(obj As IObject)
End Namespace
