' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IElementCollection.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("0798951d-fc69-9353-d3df-4ac4887aa54c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IElementCollection
    End Interface
End Namespace
