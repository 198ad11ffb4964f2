' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.IDocumentEvents_CloseDocumentEventHandler.

Namespace ESRI.ArcGIS.ArcMapUI
    Public Delegate Sub IDocumentEvents_CloseDocumentEventHandler()
End Namespace
