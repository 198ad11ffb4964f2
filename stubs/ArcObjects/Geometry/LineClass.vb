' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.LineClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class LineClass
        Inherits CurveBase
        Implements Line, IConstructLine

        ' The from and to vertex (none while the line is empty).
        Friend Pts As New List(Of Vertex)

        ' The paths this line was added to, with the index of its from vertex there and the ends it had then.
        Private _links As List(Of (Path As PathBase, Index As Integer, From As Vertex, [To] As Vertex))

        Public Sub PutCoords(fromPoint As IPoint, toPoint As IPoint) Implements ILine.PutCoords
            Pts = New List(Of Vertex) From {Vertex.FromPoint(fromPoint), Vertex.FromPoint(toPoint)}
            AfterEndSet()
        End Sub

        Friend Sub LinkTo(path As PathBase, index As Integer)
            If Pts.Count < 2 Then Return
            If _links Is Nothing Then _links = New List(Of (Path As PathBase, Index As Integer, From As Vertex, [To] As Vertex))
            _links.Add((path, index, Pts(0), Pts(1)))
        End Sub

        ''' <summary>Moves the vertices of the paths this line was added to along with its ends (as long as they still
        ''' stand where the line put them).</summary>
        Friend Overrides Sub AfterEndSet()
            If _links Is Nothing OrElse Pts.Count < 2 Then Return
            For i = _links.Count - 1 To 0 Step -1
                Dim l = _links(i), pts0 = l.Path.Pts
                If l.Index >= 0 AndAlso l.Index + 1 < pts0.Count AndAlso pts0(l.Index).SameXY(l.From) AndAlso pts0(l.Index + 1).SameXY(l.To) Then
                    pts0(l.Index) = Pts(0) : pts0(l.Index + 1) = Pts(1)
                    _links(i) = (l.Path, l.Index, Pts(0), Pts(1))
                Else
                    _links.RemoveAt(i)
                End If
            Next
        End Sub

        Public ReadOnly Property Angle As Double Implements ILine.Angle
            Get
                If Pts.Count < 2 Then Return 0
                Return Math.Atan2(Pts(1).Y - Pts(0).Y, Pts(1).X - Pts(0).X)
            End Get
        End Property

        Public Sub SplitAtDistance(distances As Double, asRatio As Boolean, <Out> ByRef fromSegment As ISegment, <Out> ByRef toSegment As ISegment) Implements ISegment.SplitAtDistance
            SplitSegment(distances, asRatio, fromSegment, toSegment)
        End Sub

        ''' <summary>A line from <paramref name="through"/> along the bisector of the angle from-through-to; with
        ''' useAcuteAngle False it points the opposite way, into the larger angle.</summary>
        Public Sub ConstructAngleBisector(from As IPoint, through As IPoint, [to] As IPoint, Length As Double, useAcuteAngle As Boolean) Implements IConstructLine.ConstructAngleBisector
            Dim ux = from.X - through.X, uy = from.Y - through.Y, vx = [to].X - through.X, vy = [to].Y - through.Y
            Dim lu = Math.Sqrt(ux * ux + uy * uy), lv = Math.Sqrt(vx * vx + vy * vy)
            If lu > 0 Then ux /= lu : uy /= lu
            If lv > 0 Then vx /= lv : vy /= lv
            Dim bx = ux + vx, by = uy + vy, lb = Math.Sqrt(bx * bx + by * by)
            If lb < 0.000000000001 Then
                bx = -uy : by = ux : lb = Math.Sqrt(bx * bx + by * by)
            End If
            If lb = 0 Then lb = 1
            Dim sign = If(useAcuteAngle, 1.0, -1.0)
            Dim t = Vertex.FromPoint(through)
            Pts = New List(Of Vertex) From {t, New Vertex(t.X + sign * bx / lb * Length, t.Y + sign * by / lb * Length)}
            SpatialReference = through.SpatialReference
        End Sub

        Public Overrides ReadOnly Property GeometryType As esriGeometryType
            Get
                Return esriGeometryType.esriGeometryLine
            End Get
        End Property

        Public Overrides ReadOnly Property IsEmpty As Boolean
            Get
                Return Pts.Count < 2
            End Get
        End Property

        Public Overrides Sub SetEmpty()
            Pts.Clear()
        End Sub

        Friend Overrides Function CurveParts() As List(Of List(Of Vertex))
            Return New List(Of List(Of Vertex)) From {Pts}
        End Function

        Friend Overrides Function PartForNewEnd() As List(Of Vertex)
            Return Pts
        End Function

        Friend Overrides Function MakeSubcurve(parts As List(Of List(Of Vertex))) As ICurve
            Dim l As New LineClass()
            Dim p = parts.FirstOrDefault()
            If p IsNot Nothing AndAlso p.Count > 0 Then l.Pts = New List(Of Vertex) From {p(0), p(p.Count - 1)}
            Return l
        End Function

        Friend Overrides Function ToNts() As NetTopologySuite.Geometries.Geometry
            If IsEmpty Then Return NtsBridge.Factory.CreateLineString()
            Return NtsBridge.Factory.CreateLineString({Pts(0).ToCoordinate(), Pts(1).ToCoordinate()})
        End Function

        Friend Overrides Sub SetFromNts(g As NetTopologySuite.Geometries.Geometry)
            Dim c = g.Coordinates
            Pts = If(c.Length < 2, New List(Of Vertex), New List(Of Vertex) From {Vertex.FromCoordinate(c(0)), Vertex.FromCoordinate(c(c.Length - 1))})
        End Sub

        Protected Overrides Function NewEmpty() As GeometryBase
            Return New LineClass()
        End Function

        Protected Overrides Sub CopyContentFrom(source As GeometryBase)
            Pts = New List(Of Vertex)(DirectCast(source, LineClass).Pts)
        End Sub
    End Class
End Namespace
