' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditEvents_OnDeleteFeatureEventHandler.

Namespace ESRI.ArcGIS.Editor
    Public Delegate Sub IEditEvents_OnDeleteFeatureEventHandler(obj As IObject)
End Namespace
