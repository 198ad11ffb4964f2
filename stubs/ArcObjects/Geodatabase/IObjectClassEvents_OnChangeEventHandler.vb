' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IObjectClassEvents_OnChangeEventHandler.

Namespace ESRI.ArcGIS.Geodatabase
    Public Delegate Sub IObjectClassEvents_OnChangeEventHandler(obj As IObject)
End Namespace
