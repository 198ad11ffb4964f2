' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.GeographicCoordinateSystemClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class GeographicCoordinateSystemClass
        Inherits SpatialReferenceBase
        Implements IGeographicCoordinateSystem2

        Private ReadOnly Property Root As WktNode
            Get
                Dim wkt = Node()
                Return If(String.Equals(wkt.Keyword, "GEOGCS", StringComparison.OrdinalIgnoreCase), wkt, wkt.Child("GEOGCS"))
            End Get
        End Property

        Public ReadOnly Property CoordinateUnit As IAngularUnit Implements IGeographicCoordinateSystem.CoordinateUnit
            Get
                Dim unit = Root.Child("UNIT")
                Return New StandInAngularUnit With {.RadiansPerUnit = If(unit Is Nothing, Math.PI / 180, unit.Number(1))}
            End Get
        End Property

        Public ReadOnly Property Datum As IDatum Implements IGeographicCoordinateSystem.Datum
            Get
                Return New StandInDatum With {.Name = Root.Child("DATUM")?.Name}
            End Get
        End Property

        Public ReadOnly Property PrimeMeridian As IPrimeMeridian Implements IGeographicCoordinateSystem.PrimeMeridian
            Get
                Dim pm = Root.Child("PRIMEM")
                Return New StandInPrimeMeridian With {.Longitude = If(pm Is Nothing, 0, pm.Number(1))}
            End Get
        End Property

        ''' <summary>The western edge of the longitudes: -180 degrees from the prime meridian.</summary>
        Public ReadOnly Property LeftLongitude(inDegrees As Boolean) As Double Implements IGeographicCoordinateSystem2.LeftLongitude
            Get
                Return If(inDegrees, -180.0, -Math.PI / CoordinateUnit.RadiansPerUnit)
            End Get
        End Property

        Friend Overrides ReadOnly Property UnitInMeters As Double
            Get
                Return CoordinateUnit.RadiansPerUnit * 6378137
            End Get
        End Property
    End Class
End Namespace
