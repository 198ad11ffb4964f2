' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.IDocumentEvents_ActiveViewChangedEventHandler.

Namespace ESRI.ArcGIS.ArcMapUI
    Public Delegate Sub IDocumentEvents_ActiveViewChangedEventHandler()
End Namespace
