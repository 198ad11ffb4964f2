' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.VerticalCoordinateSystemClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class VerticalCoordinateSystemClass
        Inherits SpatialReferenceBase
        Implements IVerticalCoordinateSystem

        Friend Overrides ReadOnly Property UnitInMeters As Double
            Get
                Return 1
            End Get
        End Property
    End Class
End Namespace
