' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeographicCoordinateSystem2.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("a2739cea-ab36-d026-23b8-9ba2672110cd"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeographicCoordinateSystem2
        Inherits IGeographicCoordinateSystem
        ReadOnly Property LeftLongitude(inDegrees As Boolean) As Double
    End Interface
End Namespace
