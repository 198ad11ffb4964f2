' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.IDocumentEvents_BeforeCloseDocumentEventHandler.

Namespace ESRI.ArcGIS.ArcMapUI
    Public Delegate Function IDocumentEvents_BeforeCloseDocumentEventHandler() As Boolean
End Namespace
