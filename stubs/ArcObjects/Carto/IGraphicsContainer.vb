' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IGraphicsContainer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("c49d7c2f-fa92-d33f-4821-cea70c98f09f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGraphicsContainer
        Sub AddElement(element As IElement, zorder As Integer)
        Sub AddElements(Elements As IElementCollection, zorder As Integer)
        Sub DeleteElement(element As IElement)
        Sub DeleteAllElements()
        Sub UpdateElement(element As IElement)
        Function [Next]() As IElement
        Sub Reset()
    End Interface
End Namespace
