' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IObjectClassEvents_OnDeleteEventHandler.

Namespace ESRI.ArcGIS.Geodatabase
    Public Delegate Sub IObjectClassEvents_OnDeleteEventHandler(obj As IObject)
End Namespace
