' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IProjectedCoordinateSystem.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("2f2de858-bfe9-8026-82bd-8c5edd5df71c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IProjectedCoordinateSystem
        Inherits ISpatialReference
        ReadOnly Property CoordinateUnit As ILinearUnit
        ReadOnly Property GeographicCoordinateSystem As IGeographicCoordinateSystem
    End Interface
End Namespace
