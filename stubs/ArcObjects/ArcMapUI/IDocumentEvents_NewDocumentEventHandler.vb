' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.IDocumentEvents_NewDocumentEventHandler.

Namespace ESRI.ArcGIS.ArcMapUI
    Public Delegate Sub IDocumentEvents_NewDocumentEventHandler()
End Namespace
