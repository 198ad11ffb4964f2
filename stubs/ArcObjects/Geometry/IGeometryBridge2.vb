' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeometryBridge2.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("15c883da-5d78-7edb-2e01-8aadc554dccc"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryBridge2
        Inherits IGeometryBridge
    End Interface
End Namespace
