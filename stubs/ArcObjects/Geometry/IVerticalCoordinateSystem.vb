' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IVerticalCoordinateSystem.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("5be809d4-8891-e2e9-46d3-0b893f9ba8fa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IVerticalCoordinateSystem
        Inherits ISpatialReference
    End Interface
End Namespace
