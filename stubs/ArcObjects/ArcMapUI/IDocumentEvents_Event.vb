' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.IDocumentEvents_Event.

Namespace ESRI.ArcGIS.ArcMapUI
    <ComVisible(False)>
    Public Interface IDocumentEvents_Event
        Event NewDocument As IDocumentEvents_NewDocumentEventHandler
        Event OpenDocument As IDocumentEvents_OpenDocumentEventHandler
        ' VB events cannot carry a delegate with a return value: a delegate-typed property, so C# callers still write += and -=
        Property BeforeCloseDocument As IDocumentEvents_BeforeCloseDocumentEventHandler
        Event CloseDocument As IDocumentEvents_CloseDocumentEventHandler
        Event ActiveViewChanged As IDocumentEvents_ActiveViewChangedEventHandler
    End Interface
End Namespace
