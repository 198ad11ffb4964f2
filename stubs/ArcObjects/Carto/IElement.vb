' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("2feb517c-f332-63a1-59a2-fc6b4934e391"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IElement
        Property Geometry As IGeometry
    End Interface
End Namespace
