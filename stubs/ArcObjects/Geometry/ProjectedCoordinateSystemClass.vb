' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ProjectedCoordinateSystemClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class ProjectedCoordinateSystemClass
        Inherits SpatialReferenceBase
        Implements IProjectedCoordinateSystem

        Public ReadOnly Property CoordinateUnit As ILinearUnit Implements IProjectedCoordinateSystem.CoordinateUnit
            Get
                Return New StandInLinearUnit With {.MetersPerUnit = UnitInMeters}
            End Get
        End Property

        ''' <summary>The geographic coordinate system the projection is based on.</summary>
        Public ReadOnly Property GeographicCoordinateSystem As IGeographicCoordinateSystem Implements IProjectedCoordinateSystem.GeographicCoordinateSystem
            Get
                Dim geo = Node().Child("GEOGCS")
                If geo Is Nothing Then Return Nothing
                Dim start = Text.IndexOf("GEOGCS", StringComparison.OrdinalIgnoreCase), depth = 0, i = start
                Do
                    If Text(i) = "["c Then depth += 1
                    If Text(i) = "]"c Then
                        depth -= 1
                        If depth = 0 Then Exit Do
                    End If
                    i += 1
                Loop
                Return DirectCast(SpatialReferenceText.FromText(Text.Substring(start, i - start + 1)), IGeographicCoordinateSystem)
            End Get
        End Property

        Friend Overrides ReadOnly Property UnitInMeters As Double
            Get
                Dim unit = Node().Items.OfType(Of WktNode)().LastOrDefault(Function(n) String.Equals(n.Keyword, "UNIT", StringComparison.OrdinalIgnoreCase))
                Return If(unit Is Nothing, 1, unit.Number(1))
            End Get
        End Property
    End Class
End Namespace
