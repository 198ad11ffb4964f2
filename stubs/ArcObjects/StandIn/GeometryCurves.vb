' Plain stand-in for ESRI ArcObjects: curves (segments, paths, rings) and the measuring along them.
Namespace ArcObjectsStandIn
    ''' <summary>A place on a curve: the point, the unit direction of its segment and where it lies.</summary>
    Friend Structure CurvePlace
        Public Point As Vertex
        Public DirX As Double, DirY As Double
        Public Part As Integer, Segment As Integer, T As Double
        Public Along As Double, Distance As Double, RightSide As Boolean
    End Structure

    ''' <summary>Measuring along curves given as vertex lists, one per part (ring parts already closed).</summary>
    Friend Module CurveMath
        Public Function Length(parts As List(Of List(Of Vertex))) As Double
            Dim total = 0.0
            For Each p In parts
                For i = 1 To p.Count - 1
                    total += p(i - 1).DistanceTo(p(i))
                Next
            Next
            Return total
        End Function

        Private Function Lerp(a As Vertex, b As Vertex, t As Double) As Vertex
            Return New Vertex(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t, a.M + (b.M - a.M) * t)
        End Function

        Private Function Segments(parts As List(Of List(Of Vertex))) As List(Of (A As Vertex, B As Vertex, Part As Integer, Index As Integer, Start As Double))
            Dim result As New List(Of (A As Vertex, B As Vertex, Part As Integer, Index As Integer, Start As Double))
            Dim cum = 0.0
            For pi = 0 To parts.Count - 1
                For i = 1 To parts(pi).Count - 1
                    result.Add((parts(pi)(i - 1), parts(pi)(i), pi, i - 1, cum))
                    cum += parts(pi)(i - 1).DistanceTo(parts(pi)(i))
                Next
            Next
            Return result
        End Function

        Private Function Place(s As (A As Vertex, B As Vertex, Part As Integer, Index As Integer, Start As Double), t As Double) As CurvePlace
            Dim len = s.A.DistanceTo(s.B)
            Dim r As New CurvePlace With {.Point = Lerp(s.A, s.B, t), .Part = s.Part, .Segment = s.Index, .T = t, .Along = s.Start + t * len}
            If len > 0 Then r.DirX = (s.B.X - s.A.X) / len : r.DirY = (s.B.Y - s.A.Y) / len Else r.DirX = 1
            Return r
        End Function

        Private Function ExtendsFrom(ext As esriSegmentExtension) As Boolean
            Return (ext And 3) <> 0
        End Function

        Private Function ExtendsTo(ext As esriSegmentExtension) As Boolean
            Return (ext And 12) <> 0
        End Function

        ''' <summary>The place at a distance along the curve; beyond the ends it stays at the end unless the extension
        ''' asks to go on along the first or last segment.</summary>
        Public Function Locate(parts As List(Of List(Of Vertex)), distance As Double, ext As esriSegmentExtension) As CurvePlace
            Dim segs = Segments(parts)
            If segs.Count = 0 Then
                Dim first = parts.FirstOrDefault(Function(p) p.Count > 0)
                Return New CurvePlace With {.Point = If(first Is Nothing, New Vertex(Double.NaN, Double.NaN), first(0)), .DirX = 1}
            End If
            Dim firstSeg = segs.First(), lastSeg = segs.Last()
            Dim total = lastSeg.Start + lastSeg.A.DistanceTo(lastSeg.B)
            If distance <= 0 Then
                Dim len = firstSeg.A.DistanceTo(firstSeg.B)
                Return Place(firstSeg, If(ExtendsFrom(ext) AndAlso len > 0, distance / len, 0))
            End If
            If distance >= total Then
                Dim len = lastSeg.A.DistanceTo(lastSeg.B)
                Return Place(lastSeg, If(ExtendsTo(ext) AndAlso len > 0, 1 + (distance - total) / len, 1))
            End If
            For Each s In segs
                Dim len = s.A.DistanceTo(s.B)
                If len > 0 AndAlso s.Start + len >= distance Then Return Place(s, (distance - s.Start) / len)
            Next
            Return Place(lastSeg, 1)
        End Function

        ''' <summary>The place on the curve nearest to (x, y), with the distance to it and the side (right of the curve's direction).</summary>
        Public Function Nearest(parts As List(Of List(Of Vertex)), x As Double, y As Double, ext As esriSegmentExtension) As CurvePlace
            Dim segs = Segments(parts)
            If segs.Count = 0 Then
                Dim r = Locate(parts, 0, ext)
                r.Distance = Math.Sqrt((r.Point.X - x) ^ 2 + (r.Point.Y - y) ^ 2)
                Return r
            End If
            Dim best As CurvePlace, bestD = Double.MaxValue
            For k = 0 To segs.Count - 1
                Dim s = segs(k)
                Dim dx = s.B.X - s.A.X, dy = s.B.Y - s.A.Y, l2 = dx * dx + dy * dy
                Dim t = If(l2 > 0, ((x - s.A.X) * dx + (y - s.A.Y) * dy) / l2, 0)
                Dim tc = Math.Max(0, Math.Min(1, t))
                If k = 0 AndAlso t < 0 AndAlso ExtendsFrom(ext) Then tc = t
                If k = segs.Count - 1 AndAlso t > 1 AndAlso ExtendsTo(ext) Then tc = t
                Dim px = s.A.X + dx * tc, py = s.A.Y + dy * tc
                Dim d = Math.Sqrt((px - x) ^ 2 + (py - y) ^ 2)
                If d < bestD Then
                    bestD = d
                    best = Place(s, tc)
                    best.Distance = d
                    best.RightSide = dx * (y - s.A.Y) - dy * (x - s.A.X) < 0
                End If
            Next
            Return best
        End Function

        ''' <summary>The part of the curve between two distances along it, as vertex lists.</summary>
        Public Function SubCurve(parts As List(Of List(Of Vertex)), d1 As Double, d2 As Double) As List(Of List(Of Vertex))
            If d1 > d2 Then
                Dim t = d1 : d1 = d2 : d2 = t
            End If
            Dim total = Length(parts)
            d1 = Math.Max(0, Math.Min(total, d1)) : d2 = Math.Max(0, Math.Min(total, d2))
            Dim result As New List(Of List(Of Vertex)), cum = 0.0
            For Each p In parts
                Dim partLen = Length(New List(Of List(Of Vertex)) From {p})
                Dim s = cum, e = cum + partLen
                cum = e
                If p.Count < 2 OrElse d2 < s OrElse d1 > e Then Continue For
                If partLen = 0 AndAlso result.Count > 0 Then Continue For
                Dim one As New List(Of List(Of Vertex)) From {p}
                Dim a = Locate(one, d1 - s, esriSegmentExtension.esriNoExtension), b = Locate(one, d2 - s, esriSegmentExtension.esriNoExtension)
                Dim piece As New List(Of Vertex) From {a.Point}
                Dim run = 0.0
                For i = 1 To p.Count - 1
                    run += p(i - 1).DistanceTo(p(i))
                    If run > d1 - s AndAlso run < d2 - s Then piece.Add(p(i))
                Next
                piece.Add(b.Point)
                result.Add(piece)
            Next
            Return result
        End Function

        ''' <summary>The vertices along a segment (two for a line, many for an arc).</summary>
        Public Function SegmentVertices(segment As ISegment) As List(Of Vertex)
            Dim c = TryCast(segment, CurveBase)
            If c IsNot Nothing Then
                Dim parts = c.MeasuredParts()
                Return If(parts.Count = 0, New List(Of Vertex), New List(Of Vertex)(parts(0)))
            End If
            Return New List(Of Vertex) From {Vertex.FromPoint(segment.FromPoint), Vertex.FromPoint(segment.ToPoint)}
        End Function

        ''' <summary>The vertices of a chain of segments, joints counted once.</summary>
        Public Function ChainVertices(segments As IEnumerable(Of ISegment)) As List(Of Vertex)
            Dim chain As New List(Of Vertex)
            For Each s In segments
                Dim v = SegmentVertices(s)
                If chain.Count > 0 AndAlso v.Count > 0 AndAlso chain.Last().SameXY(v(0)) Then v.RemoveAt(0)
                chain.AddRange(v)
            Next
            Return chain
        End Function

        Public Function CircleVertices(cx As Double, cy As Double, r As Double, startAngle As Double, sweep As Double) As List(Of Vertex)
            Dim n = Math.Max(2, CInt(Math.Ceiling(Math.Abs(sweep) / (Math.PI / 180))))
            Dim result As New List(Of Vertex)
            For i = 0 To n
                Dim a = startAngle + sweep * i / n
                result.Add(New Vertex(cx + r * Math.Cos(a), cy + r * Math.Sin(a)))
            Next
            If Math.Abs(Math.Abs(sweep) - 2 * Math.PI) < 0.000000000001 Then result(n) = result(0)
            Return result
        End Function

        Public Function RectangleVertices(e As IEnvelope) As List(Of Vertex)
            Return New List(Of Vertex) From {New Vertex(e.XMin, e.YMin), New Vertex(e.XMin, e.YMax), New Vertex(e.XMax, e.YMax), New Vertex(e.XMax, e.YMin), New Vertex(e.XMin, e.YMin)}
        End Function

        ''' <summary>Douglas-Peucker thinning of one vertex list (the ends stay).</summary>
        Public Function Generalized(pts As List(Of Vertex), maxOffset As Double) As List(Of Vertex)
            If pts.Count < 3 Then Return pts
            Dim keep(pts.Count - 1) As Boolean
            keep(0) = True : keep(pts.Count - 1) = True
            Dim stack As New Stack(Of (Integer, Integer))
            stack.Push((0, pts.Count - 1))
            While stack.Count > 0
                Dim range = stack.Pop(), i0 = range.Item1, i1 = range.Item2
                Dim worst = -1, worstD = maxOffset
                Dim one As New List(Of List(Of Vertex)) From {New List(Of Vertex) From {pts(i0), pts(i1)}}
                For i = i0 + 1 To i1 - 1
                    Dim d = If(pts(i0).SameXY(pts(i1)), pts(i0).DistanceTo(pts(i)), Nearest(one, pts(i).X, pts(i).Y, esriSegmentExtension.esriNoExtension).Distance)
                    If d > worstD Then worst = i : worstD = d
                Next
                If worst > 0 Then
                    keep(worst) = True
                    stack.Push((i0, worst)) : stack.Push((worst, i1))
                End If
            End While
            Return pts.Where(Function(v, i) keep(i)).ToList()
        End Function

        ''' <summary>Extra vertices so that no segment is longer than the given length.</summary>
        Public Function Densified(pts As List(Of Vertex), maxLength As Double) As List(Of Vertex)
            If maxLength <= 0 OrElse pts.Count < 2 Then Return pts
            Dim result As New List(Of Vertex) From {pts(0)}
            For i = 1 To pts.Count - 1
                Dim n = CInt(Math.Ceiling(pts(i - 1).DistanceTo(pts(i)) / maxLength))
                For k = 1 To n - 1
                    result.Add(Lerp(pts(i - 1), pts(i), k / n))
                Next
                result.Add(pts(i))
            Next
            Return result
        End Function
    End Module

    ''' <summary>What every stand-in curve shares (ICurve): length, ends, points along it, subcurves.</summary>
    Public MustInherit Class CurveBase
        Inherits GeometryBase
        Implements ICurve

        ''' <summary>The stored vertex lists of the parts (changes to them change the curve).</summary>
        Friend MustOverride Function CurveParts() As List(Of List(Of Vertex))
        ''' <summary>A vertex list to put an end point in when the curve is empty.</summary>
        Friend MustOverride Function PartForNewEnd() As List(Of Vertex)
        ''' <summary>The curve made from vertex lists (for GetSubcurve).</summary>
        Friend MustOverride Function MakeSubcurve(parts As List(Of List(Of Vertex))) As ICurve

        ''' <summary>True when the parts are rings (measured as closed).</summary>
        Friend Overridable ReadOnly Property RingParts As Boolean
            Get
                Return False
            End Get
        End Property

        ''' <summary>The parts as measured: copies, rings closed.</summary>
        Friend Function MeasuredParts() As List(Of List(Of Vertex))
            Dim result As New List(Of List(Of Vertex))
            For Each p In CurveParts()
                Dim c As New List(Of Vertex)(p)
                If RingParts AndAlso c.Count > 1 AndAlso Not c(0).SameXY(c(c.Count - 1)) Then c.Add(c(0))
                result.Add(c)
            Next
            Return result
        End Function

        Friend Overrides Function AllVertices() As IEnumerable(Of Vertex)
            Return CurveParts().SelectMany(Function(p) p)
        End Function

        Friend Overrides Sub MapVertices(f As Func(Of Vertex, Vertex))
            For Each p In CurveParts()
                For i = 0 To p.Count - 1
                    p(i) = f(p(i))
                Next
            Next
        End Sub

        Public Overridable ReadOnly Property Length As Double Implements ICurve.Length
            Get
                Return CurveMath.Length(MeasuredParts())
            End Get
        End Property

        Public Property FromPoint As IPoint Implements ICurve.FromPoint
            Get
                Dim p = CurveParts().FirstOrDefault(Function(l) l.Count > 0)
                If p Is Nothing Then Return New PointClass With {.SpatialReference = SpatialReference}
                Return p(0).ToPoint(SpatialReference)
            End Get
            Set(value As IPoint)
                Dim p = CurveParts().FirstOrDefault(Function(l) l.Count > 0)
                Dim v = Vertex.FromPoint(value)
                If p Is Nothing Then
                    p = PartForNewEnd()
                    p.Add(v) : p.Add(v)
                Else
                    p(0) = v
                End If
                AfterEndSet()
            End Set
        End Property

        Public Property ToPoint As IPoint Implements ICurve.ToPoint
            Get
                Dim p = CurveParts().LastOrDefault(Function(l) l.Count > 0)
                If p Is Nothing Then Return New PointClass With {.SpatialReference = SpatialReference}
                Return p(p.Count - 1).ToPoint(SpatialReference)
            End Get
            Set(value As IPoint)
                Dim p = CurveParts().LastOrDefault(Function(l) l.Count > 0)
                Dim v = Vertex.FromPoint(value)
                If p Is Nothing Then
                    p = PartForNewEnd()
                    p.Add(v) : p.Add(v)
                Else
                    p(p.Count - 1) = v
                End If
                AfterEndSet()
            End Set
        End Property

        ''' <summary>Called after FromPoint or ToPoint was set.</summary>
        Friend Overridable Sub AfterEndSet()
        End Sub

        Public ReadOnly Property IsClosed As Boolean Implements ICurve.IsClosed
            Get
                Dim parts = CurveParts().Where(Function(p) p.Count > 0).ToList()
                Return parts.Count > 0 AndAlso parts.All(Function(p) p.Count > 2 AndAlso p(0).SameXY(p(p.Count - 1)))
            End Get
        End Property

        Private Function Distance(d As Double, asRatio As Boolean) As Double
            Return If(asRatio, d * Length, d)
        End Function

        Public Sub QueryPoint(extension As esriSegmentExtension, DistanceAlongCurve As Double, asRatio As Boolean, outPoint As IPoint) Implements ICurve.QueryPoint
            If IsEmpty Then outPoint.SetEmpty() : Return
            Dim at = CurveMath.Locate(MeasuredParts(), Distance(DistanceAlongCurve, asRatio), extension)
            PointClass.Fill(outPoint, at.Point, SpatialReference)
        End Sub

        Public Sub QueryPointAndDistance(extension As esriSegmentExtension, inPoint As IPoint, asRatio As Boolean, outPoint As IPoint, ByRef DistanceAlongCurve As Double, ByRef distanceFromCurve As Double, ByRef bRightSide As Boolean) Implements ICurve.QueryPointAndDistance
            If IsEmpty Then outPoint.SetEmpty() : Return
            Dim at = CurveMath.Nearest(MeasuredParts(), inPoint.X, inPoint.Y, extension)
            PointClass.Fill(outPoint, at.Point, SpatialReference)
            Dim len = Length
            DistanceAlongCurve = If(asRatio, If(len > 0, at.Along / len, 0), at.Along)
            distanceFromCurve = at.Distance
            bRightSide = at.RightSide
        End Sub

        Public Sub QueryTangent(extension As esriSegmentExtension, DistanceAlongCurve As Double, asRatio As Boolean, Length As Double, tangent As ILine) Implements ICurve.QueryTangent
            Dim at = CurveMath.Locate(MeasuredParts(), Distance(DistanceAlongCurve, asRatio), extension)
            tangent.PutCoords(at.Point.ToPoint(SpatialReference), New Vertex(at.Point.X + at.DirX * Length, at.Point.Y + at.DirY * Length).ToPoint(SpatialReference))
        End Sub

        ''' <summary>The normal starts on the curve and points to its left (the tangent turned counter-clockwise).</summary>
        Public Sub QueryNormal(extension As esriSegmentExtension, DistanceAlongCurve As Double, asRatio As Boolean, Length As Double, normal As ILine) Implements ICurve.QueryNormal
            Dim at = CurveMath.Locate(MeasuredParts(), Distance(DistanceAlongCurve, asRatio), extension)
            normal.PutCoords(at.Point.ToPoint(SpatialReference), New Vertex(at.Point.X - at.DirY * Length, at.Point.Y + at.DirX * Length).ToPoint(SpatialReference))
        End Sub

        Public Overridable Sub ReverseOrientation() Implements ICurve.ReverseOrientation
            For Each p In CurveParts()
                p.Reverse()
            Next
        End Sub

        Public Sub QueryToPoint(ToPoint As IPoint) Implements ICurve.QueryToPoint
            Dim p = CurveParts().LastOrDefault(Function(l) l.Count > 0)
            If p Is Nothing Then ToPoint.SetEmpty() Else PointClass.Fill(ToPoint, p(p.Count - 1), SpatialReference)
        End Sub

        Public Sub GetSubcurve(fromDistance As Double, toDistance As Double, asRatio As Boolean, <Out> ByRef outSubcurve As ICurve) Implements ICurve.GetSubcurve
            outSubcurve = MakeSubcurve(CurveMath.SubCurve(MeasuredParts(), Distance(fromDistance, asRatio), Distance(toDistance, asRatio)))
            outSubcurve.SpatialReference = SpatialReference
        End Sub

        ' ---- segments ----

        ''' <summary>ISegment.SplitAtDistance for segments: the two pieces before and after the distance.</summary>
        Friend Sub SplitSegment(distances As Double, asRatio As Boolean, <Out> ByRef fromSegment As ISegment, <Out> ByRef toSegment As ISegment)
            Dim d = Distance(distances, asRatio), len = Length
            fromSegment = DirectCast(MakeSubcurve(CurveMath.SubCurve(MeasuredParts(), 0, d)), ISegment)
            toSegment = DirectCast(MakeSubcurve(CurveMath.SubCurve(MeasuredParts(), d, len)), ISegment)
            fromSegment.SpatialReference = SpatialReference
            toSegment.SpatialReference = SpatialReference
        End Sub
    End Class

    ''' <summary>A path or ring: one list of vertices, seen as points and as line segments.</summary>
    Public MustInherit Class PathBase
        Inherits CurveBase
        Implements IPointCollection4, ISegmentCollection

        Friend Pts As New List(Of Vertex)

        Friend Overrides Function CurveParts() As List(Of List(Of Vertex))
            Return New List(Of List(Of Vertex)) From {Pts}
        End Function

        Friend Overrides Function PartForNewEnd() As List(Of Vertex)
            Return Pts
        End Function

        ''' <summary>A part of a path or ring is a path.</summary>
        Friend Overrides Function MakeSubcurve(parts As List(Of List(Of Vertex))) As ICurve
            Return New PathClass With {.Pts = If(parts.FirstOrDefault(), New List(Of Vertex))}
        End Function

        Public Overrides ReadOnly Property IsEmpty As Boolean
            Get
                Return Pts.Count = 0
            End Get
        End Property

        Public Overrides Sub SetEmpty()
            Pts.Clear()
        End Sub

        Friend Overrides Function ToNts() As NetTopologySuite.Geometries.Geometry
            Dim c = MeasuredParts()(0)
            If c.Count < 2 Then Return NtsBridge.Factory.CreateLineString()
            Return NtsBridge.Factory.CreateLineString(c.Select(Function(v) v.ToCoordinate()).ToArray())
        End Function

        Friend Overrides Sub SetFromNts(g As NetTopologySuite.Geometries.Geometry)
            Pts.Clear()
            Dim lines = NtsBridge.PartsOfDimension(If(g.Dimension = NetTopologySuite.Geometries.Dimension.Surface, g.Boundary, g), NetTopologySuite.Geometries.Dimension.Curve)
            If Not lines.IsEmpty Then Pts.AddRange(lines.GetGeometryN(0).Coordinates.Select(Function(c) Vertex.FromCoordinate(c)))
        End Sub

        Protected Overrides Sub CopyContentFrom(source As GeometryBase)
            Pts = New List(Of Vertex)(DirectCast(source, PathBase).Pts)
        End Sub

        ' ---- IPointCollection ----

        Public ReadOnly Property PointCount As Integer Implements IPointCollection.PointCount
            Get
                Return Pts.Count
            End Get
        End Property

        Public ReadOnly Property Point(i As Integer) As IPoint Implements IPointCollection.Point
            Get
                Return Pts(i).ToPoint(SpatialReference)
            End Get
        End Property

        Public Sub UpdatePoint(i As Integer, p As IPoint) Implements IPointCollection.UpdatePoint
            Pts(i) = Vertex.FromPoint(p)
        End Sub

        Public Sub AddPoint(inPoint As IPoint, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements IPointCollection.AddPoint
            Pts.Insert(GeometryOps.InsertPosition(Pts.Count, before, after), Vertex.FromPoint(inPoint))
        End Sub

        ' ---- ISegmentCollection ----

        Public ReadOnly Property SegmentCount As Integer Implements ISegmentCollection.SegmentCount
            Get
                Return Math.Max(0, Pts.Count - 1)
            End Get
        End Property

        Public ReadOnly Property Segment(i As Integer) As ISegment Implements ISegmentCollection.Segment
            Get
                ' Each call builds a new, unlinked line from copies of the two vertices, so
                ' changing the returned segment leaves this path as it was. ArcObjects hands back
                ' a reference to the stored segment, and edits to it show in the collection.
                Dim l As New LineClass With {.SpatialReference = SpatialReference}
                l.Pts.Add(Pts(i)) : l.Pts.Add(Pts(i + 1))
                Return l
            End Get
        End Property

        Public Sub AddSegment(inSegment As ISegment, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements ISegmentCollection.AddSegment
            ' A curved segment arrives here as the vertex list of its measured parts, so an arc is
            ' stored as a run of straight pieces and SegmentCount grows by many. ArcObjects keeps
            ' the added arc as a single curve segment.
            Dim chain = CurveMath.SegmentVertices(inSegment)
            Dim b = GeometryOps.OptIndex(before), a = GeometryOps.OptIndex(after)
            If b >= 0 Then
                InsertChain(b, chain)
            ElseIf a >= 0 Then
                InsertChain(a + 1, chain)
            Else
                LinkSegment(inSegment, AppendChain(chain))
            End If
        End Sub

        ''' <summary>Adds a chain at the end; gives the index its first vertex has (a first vertex meeting the end counts once).</summary>
        Friend Function AppendChain(chain As List(Of Vertex)) As Integer
            Dim index = If(Pts.Count > 0 AndAlso chain.Count > 0 AndAlso chain(0).SameXY(Pts(Pts.Count - 1)), Pts.Count - 1, Pts.Count)
            InsertChain(SegmentCount, chain)
            Return index
        End Function

        ''' <summary>A line added to a path stays tied to it, as ESRI adds segments by reference: moving the line's ends
        ''' afterwards moves the path's vertices too.</summary>
        Friend Sub LinkSegment(segment As ISegment, index As Integer)
            TryCast(segment, LineClass)?.LinkTo(Me, index)
        End Sub

        Public Sub AddSegmentCollection(Segments As ISegmentCollection) Implements ISegmentCollection.AddSegmentCollection
            For i = 0 To Segments.SegmentCount - 1
                AddSegment(Segments.Segment(i))
            Next
        End Sub

        Public Sub InsertSegmentCollection(Index As Integer, newSegments As ISegmentCollection) Implements ISegmentCollection.InsertSegmentCollection
            InsertChain(Index, CurveMath.ChainVertices(Enumerable.Range(0, newSegments.SegmentCount).Select(Function(i) newSegments.Segment(i))))
        End Sub

        ''' <summary>Puts a chain of vertices in before segment <paramref name="index"/>; a chain end that meets the vertex
        ''' there is counted once.</summary>
        Friend Sub InsertChain(index As Integer, chain As List(Of Vertex))
            If chain.Count = 0 Then Return
            chain = New List(Of Vertex)(chain)
            If Pts.Count = 0 Then
                Pts.AddRange(chain)
            ElseIf index <= 0 Then
                If chain.Last().SameXY(Pts(0)) Then chain.RemoveAt(chain.Count - 1)
                Pts.InsertRange(0, chain)
            Else
                index = Math.Min(index, Pts.Count - 1)
                If chain(0).SameXY(Pts(index)) Then chain.RemoveAt(0)
                Pts.InsertRange(index + 1, chain)
            End If
        End Sub

        ''' <summary>IGeometryBridge.ReplaceSegments: the vertices of the segments going away give way to the new chain.</summary>
        Friend Sub ReplaceSegments(index As Integer, goingAway As Integer, chain As List(Of Vertex))
            Dim wasClosed = Pts.Count > 2 AndAlso Pts(0).SameXY(Pts(Pts.Count - 1))
            Dim lastIndex = Math.Min(index + goingAway, Pts.Count - 1)
            Pts.RemoveRange(index, lastIndex - index + 1)
            Pts.InsertRange(index, chain)
            If wasClosed AndAlso RingParts AndAlso Pts.Count > 1 Then
                If index = 0 Then Pts(Pts.Count - 1) = Pts(0) Else If index + chain.Count >= Pts.Count Then Pts(0) = Pts(Pts.Count - 1)
            End If
        End Sub

        Public Sub SetCircle(cPoint As IPoint, circleRadius As Double) Implements ISegmentCollection.SetCircle
            ' The circle is built from straight pieces about one degree apart: a full sweep gives
            ' 360 line segments. ArcObjects' SetCircle makes the path or ring a single circular
            ' arc segment.
            Pts = CurveMath.CircleVertices(cPoint.X, cPoint.Y, circleRadius, Math.PI / 2, -2 * Math.PI)
        End Sub

        Public Sub SetRectangle(inEnvelope As IEnvelope) Implements ISegmentCollection.SetRectangle
            Pts = CurveMath.RectangleVertices(inEnvelope)
        End Sub

        ''' <summary>
        ''' This is an empty body. In ArcObjects the call tells the geometry that its segments were
        ''' changed in place, so it can update whatever it derives from them. Nothing here is
        ''' cached, and Segment returns copies, so there is nothing to update.
        ''' </summary>
        Public Sub SegmentsChanged() Implements ISegmentCollection.SegmentsChanged
        End Sub

        ''' <summary>Removes segments; at either end the end moves in, in the middle the following vertex joins the one
        ''' before the gap.</summary>
        Public Sub RemoveSegments(Index As Integer, count As Integer, closeGap As Boolean) Implements ISegmentCollection.RemoveSegments
            If count <= 0 OrElse Pts.Count < 2 Then Return
            count = Math.Min(count, SegmentCount - Index)
            If Index = 0 Then
                Pts.RemoveRange(0, count)
            Else
                Pts.RemoveRange(Index + 1, Math.Min(count, Pts.Count - Index - 1))
            End If
            If Pts.Count = 1 Then Pts.Clear()
        End Sub
    End Class
End Namespace
