' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IGroupElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("74c399a2-ab21-1167-70a8-6401bf278591"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGroupElement
        Sub AddElement(element As IElement)
        ReadOnly Property ElementCount As Integer
        ReadOnly Property Element(Index As Integer) As IElement
    End Interface
End Namespace
