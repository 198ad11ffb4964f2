' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IGraphicElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("ddbb856a-8b85-f889-e97a-d61456cea063"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGraphicElement
        Property SpatialReference As ISpatialReference
    End Interface
End Namespace
