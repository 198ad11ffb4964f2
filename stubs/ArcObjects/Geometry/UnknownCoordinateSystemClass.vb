' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.UnknownCoordinateSystemClass.

Namespace ESRI.ArcGIS.Geometry
    ''' <summary>A coordinate system with no definition: factory code 0, coordinates taken as metres.</summary>
    Public Class UnknownCoordinateSystemClass
        Inherits SpatialReferenceBase
        Implements IUnknownCoordinateSystem

        Public Sub New()
            Text = SpatialReferenceText.UnknownText
            SrName = "Unknown"
        End Sub

        Friend Overrides ReadOnly Property UnitInMeters As Double
            Get
                Return 1
            End Get
        End Property
    End Class
End Namespace
