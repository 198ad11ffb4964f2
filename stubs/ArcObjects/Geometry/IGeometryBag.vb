' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeometryBag.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("6c1d0221-764c-f620-8766-d1e2e44f53e9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryBag
        Inherits IGeometry
    End Interface
End Namespace
