' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeographicCoordinateSystem.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("a32a97de-7ecd-8237-9fb4-03c3d8a35272"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeographicCoordinateSystem
        Inherits ISpatialReference
        ReadOnly Property CoordinateUnit As IAngularUnit
        ReadOnly Property Datum As IDatum
        ReadOnly Property PrimeMeridian As IPrimeMeridian
    End Interface
End Namespace
