' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IObjectClassEvents_OnCreateEventHandler.

Namespace ESRI.ArcGIS.Geodatabase
    Public Delegate Sub IObjectClassEvents_OnCreateEventHandler(obj As IObject)
End Namespace
