' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IElementCollection.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("0798951d-fc69-9353-d3df-4ac4887aa54c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IElementCollection
        ReadOnly Property Count As Integer
        Sub Add(element As IElement, Optional zorder As Integer = -1)
    End Interface
End Namespace
