' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.IDocumentEvents_OpenDocumentEventHandler.

Namespace ESRI.ArcGIS.ArcMapUI
    Public Delegate Sub IDocumentEvents_OpenDocumentEventHandler()
End Namespace
