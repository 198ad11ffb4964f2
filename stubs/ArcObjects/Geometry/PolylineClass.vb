' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.PolylineClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class PolylineClass
        Inherits PolycurveBase
        Implements IPolyline

        Public Overrides ReadOnly Property GeometryType As esriGeometryType
            Get
                Return esriGeometryType.esriGeometryPolyline
            End Get
        End Property

        Friend Overrides Function NewPart() As PathBase
            Return New PathClass()
        End Function

        ''' <summary>Repeated vertices are dropped, and so are parts left without length.</summary>
        Public Overrides Sub Simplify()
            For Each p In Parts
                p.Pts = p.Pts.Where(Function(v, i) i = 0 OrElse Not v.SameXY(p.Pts(i - 1))).ToList()
            Next
            Parts.RemoveAll(Function(p) p.Pts.Count < 2)
            MyBase.Simplify()
        End Sub

        Friend Overrides Function ToNts() As NetTopologySuite.Geometries.Geometry
            Return NtsBridge.LinesFromParts(Parts.Select(Function(p) p.Pts.Select(Function(v) v.ToCoordinate()).ToArray()))
        End Function

        Friend Overrides Sub SetFromNts(g As NetTopologySuite.Geometries.Geometry)
            Dim lines = NtsBridge.PartsOfDimension(If(g.Dimension = NetTopologySuite.Geometries.Dimension.Surface, g.Boundary, g), NetTopologySuite.Geometries.Dimension.Curve)
            SetParts(Enumerable.Range(0, lines.NumGeometries).Select(Function(i) lines.GetGeometryN(i).Coordinates.Select(Function(c) Vertex.FromCoordinate(c)).ToList()))
        End Sub

        Protected Overrides Function NewEmpty() As GeometryBase
            Return New PolylineClass()
        End Function
    End Class
End Namespace
