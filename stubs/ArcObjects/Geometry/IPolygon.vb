' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IPolygon.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("c89d8150-21ae-6d28-9465-908abdfe5e9e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPolygon
        Inherits IPolycurve
        Sub Close()
        ReadOnly Property ExteriorRingCount As Integer
    End Interface
End Namespace
