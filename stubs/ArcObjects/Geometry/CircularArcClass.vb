' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.CircularArcClass.

Namespace ESRI.ArcGIS.Geometry
    ''' <summary>An arc by centre, radius, start angle and sweep (counter-clockwise positive); curve work is done on
    ''' vertices one degree apart.</summary>
    Public Class CircularArcClass
        Inherits CurveBase
        Implements ICircularArc, IConstructCircularArc2

        Private _cx As Double = Double.NaN, _cy As Double = Double.NaN, _r As Double, _start As Double, _sweep As Double

        Public Sub ConstructCircle(centerPoint As IPoint, radius As Double, isCCW As Boolean) Implements IConstructCircularArc2.ConstructCircle
            _cx = centerPoint.X : _cy = centerPoint.Y : _r = radius
            _start = Math.PI / 2 : _sweep = If(isCCW, 2 * Math.PI, -2 * Math.PI)
            SpatialReference = centerPoint.SpatialReference
        End Sub

        Public Sub SplitAtDistance(distances As Double, asRatio As Boolean, <Out> ByRef fromSegment As ISegment, <Out> ByRef toSegment As ISegment) Implements ISegment.SplitAtDistance
            Dim d = If(asRatio, distances * Length, distances), part = If(_r > 0, Math.Sign(_sweep) * Math.Min(Math.Abs(_sweep), d / _r), 0)
            fromSegment = New CircularArcClass With {._cx = _cx, ._cy = _cy, ._r = _r, ._start = _start, ._sweep = part, .SpatialReference = SpatialReference}
            toSegment = New CircularArcClass With {._cx = _cx, ._cy = _cy, ._r = _r, ._start = _start + part, ._sweep = _sweep - part, .SpatialReference = SpatialReference}
        End Sub

        Public Overrides ReadOnly Property Length As Double
            Get
                Return If(IsEmpty, 0, _r * Math.Abs(_sweep))
            End Get
        End Property

        Public Overrides ReadOnly Property GeometryType As esriGeometryType
            Get
                Return esriGeometryType.esriGeometryCircularArc
            End Get
        End Property

        Public Overrides ReadOnly Property IsEmpty As Boolean
            Get
                Return Double.IsNaN(_cx) OrElse _r <= 0
            End Get
        End Property

        Public Overrides Sub SetEmpty()
            _cx = Double.NaN : _cy = Double.NaN : _r = 0 : _sweep = 0
        End Sub

        Friend Overrides Function CurveParts() As List(Of List(Of Vertex))
            If IsEmpty Then Return New List(Of List(Of Vertex)) From {New List(Of Vertex)}
            Return New List(Of List(Of Vertex)) From {CurveMath.CircleVertices(_cx, _cy, _r, _start, _sweep)}
        End Function

        Friend Overrides Function PartForNewEnd() As List(Of Vertex)
            Return New List(Of Vertex)
        End Function

        ''' <summary>
        ''' Returns a path of vertices rather than a circular arc, while ArcObjects keeps a circular
        ''' arc's subcurves as circular arcs.
        ''' </summary>
        Friend Overrides Function MakeSubcurve(parts As List(Of List(Of Vertex))) As ICurve
            Return New PathClass With {.Pts = If(parts.FirstOrDefault(), New List(Of Vertex))}
        End Function

        Public Overrides Sub ReverseOrientation()
            _start += _sweep : _sweep = -_sweep
        End Sub

        Friend Overrides Sub MapVertices(f As Func(Of Vertex, Vertex))
            If IsEmpty Then Return
            Dim c = f(New Vertex(_cx, _cy)), s = f(New Vertex(_cx + _r * Math.Cos(_start), _cy + _r * Math.Sin(_start)))
            _cx = c.X : _cy = c.Y
            _r = c.DistanceTo(s)
            _start = Math.Atan2(s.Y - c.Y, s.X - c.X)
        End Sub

        Friend Overrides Function ToNts() As NetTopologySuite.Geometries.Geometry
            If IsEmpty Then Return NtsBridge.Factory.CreateLineString()
            Return NtsBridge.Factory.CreateLineString(CurveParts()(0).Select(Function(v) v.ToCoordinate()).ToArray())
        End Function

        Friend Overrides Sub SetFromNts(g As NetTopologySuite.Geometries.Geometry)
            SetEmpty()
        End Sub

        Protected Overrides Function NewEmpty() As GeometryBase
            Return New CircularArcClass()
        End Function

        Protected Overrides Sub CopyContentFrom(source As GeometryBase)
            Dim a = DirectCast(source, CircularArcClass)
            _cx = a._cx : _cy = a._cy : _r = a._r : _start = a._start : _sweep = a._sweep
        End Sub
    End Class
End Namespace
