' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IPrimeMeridian.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("c6a60d7f-f291-f526-994f-ebdd6c4023d3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPrimeMeridian
        ReadOnly Property Longitude As Double
    End Interface
End Namespace
