' Plain stand-in for ESRI ArcObjects: polylines and polygons as lists of parts (paths or rings).
Namespace ArcObjectsStandIn
    ''' <summary>What polylines and polygons share: parts, and all their vertices and segments counted through.</summary>
    Public MustInherit Class PolycurveBase
        Inherits CurveBase
        Implements IPolycurve, IPointCollection4, ISegmentCollection, IGeometryCollection

        Friend Parts As New List(Of PathBase)

        ''' <summary>A new empty part of the kind this geometry holds (path or ring).</summary>
        Friend MustOverride Function NewPart() As PathBase

        Friend Overrides Function CurveParts() As List(Of List(Of Vertex))
            Return Parts.Select(Function(p) p.Pts).ToList()
        End Function

        Friend Overrides Function PartForNewEnd() As List(Of Vertex)
            Dim p = NewPart()
            Parts.Add(p)
            Return p.Pts
        End Function

        ''' <summary>A part of a polyline or polygon is a polyline.</summary>
        Friend Overrides Function MakeSubcurve(parts As List(Of List(Of Vertex))) As ICurve
            Dim p As New PolylineClass()
            p.SetParts(parts)
            Return p
        End Function

        Public Overrides ReadOnly Property IsEmpty As Boolean
            Get
                Return Parts.All(Function(p) p.Pts.Count = 0)
            End Get
        End Property

        Public Overrides Sub SetEmpty()
            Parts.Clear()
        End Sub

        Protected Overrides Sub CopyContentFrom(source As GeometryBase)
            Parts = DirectCast(source, PolycurveBase).Parts.Select(Function(p) DirectCast(p.CloneGeometry(), PathBase)).ToList()
        End Sub

        ''' <summary>Fills the parts from vertex lists.</summary>
        Friend Sub SetParts(lists As IEnumerable(Of List(Of Vertex)))
            Parts.Clear()
            For Each l In lists
                Dim p = NewPart()
                p.Pts = l
                Parts.Add(p)
            Next
        End Sub

        ''' <summary>Part and index within it of a vertex or segment counted through all parts.</summary>
        Private Function Locate(i As Integer, segments As Boolean) As (Part As PathBase, Index As Integer)
            For Each p In Parts
                Dim n = If(segments, p.SegmentCount, p.PointCount)
                If i < n Then Return (p, i)
                i -= n
            Next
            Throw New ArgumentOutOfRangeException(NameOf(i))
        End Function

        Public Overrides Sub ReverseOrientation()
            MyBase.ReverseOrientation()
            If Not RingParts Then Parts.Reverse()
        End Sub

        ' ---- IPolycurve ----

        Public Sub Generalize(maxAllowableOffset As Double) Implements IPolycurve.Generalize
            For Each p In Parts
                p.Pts = CurveMath.Generalized(p.Pts, maxAllowableOffset)
            Next
        End Sub

        ''' <summary>
        ''' maxDeviation is ignored in this stub, so only maxSegmentLength shapes the result.
        ''' ArcObjects uses maxDeviation to limit how far the straight segments that replace curved
        ''' ones may stray from the curve.
        ''' </summary>
        Public Sub Densify(maxSegmentLength As Double, maxDeviation As Double) Implements IPolycurve.Densify
            For Each p In Parts
                p.Pts = CurveMath.Densified(p.Pts, maxSegmentLength)
            Next
        End Sub

        ''' <summary>Puts a vertex where the point lies on (or, projected, nearest to) the curve; with createPart a polyline's
        ''' path is also broken in two there. Nothing happens where a vertex already stands within the XY tolerance.</summary>
        Public Sub SplitAtPoint(splitPoint As IPoint, projectOnto As Boolean, createPart As Boolean, <Out> ByRef SplitHappened As Boolean, <Out> ByRef newPartIndex As Integer, <Out> ByRef newSegmentIndex As Integer) Implements IPolycurve.SplitAtPoint
            SplitHappened = False : newPartIndex = 0 : newSegmentIndex = 0
            If IsEmpty OrElse splitPoint Is Nothing OrElse splitPoint.IsEmpty Then Return
            Dim at = CurveMath.Nearest(MeasuredParts(), splitPoint.X, splitPoint.Y, esriSegmentExtension.esriNoExtension)
            Dim part = Parts(at.Part), tol = Tolerance
            Dim v = If(projectOnto, at.Point, New Vertex(splitPoint.X, splitPoint.Y, at.Point.Z, at.Point.M))
            Dim index As Integer
            If at.Point.DistanceTo(part.Pts(at.Segment)) <= tol Then
                index = at.Segment
            ElseIf at.Segment + 1 < part.Pts.Count AndAlso at.Point.DistanceTo(part.Pts(at.Segment + 1)) <= tol Then
                index = at.Segment + 1
            Else
                index = at.Segment + 1
                If index >= part.Pts.Count Then part.Pts.Add(v) Else part.Pts.Insert(index, v)
                SplitHappened = True
            End If
            newPartIndex = at.Part : newSegmentIndex = index
            If createPart AndAlso Not RingParts AndAlso index > 0 AndAlso index < part.Pts.Count - 1 Then
                Dim tail = NewPart()
                tail.Pts = part.Pts.GetRange(index, part.Pts.Count - index)
                part.Pts.RemoveRange(index + 1, part.Pts.Count - index - 1)
                Parts.Insert(at.Part + 1, tail)
                newPartIndex = at.Part + 1 : newSegmentIndex = 0
                SplitHappened = True
            End If
        End Sub

        ' ---- IPointCollection ----

        Public ReadOnly Property PointCount As Integer Implements IPointCollection.PointCount
            Get
                Return Parts.Sum(Function(p) p.PointCount)
            End Get
        End Property

        Public ReadOnly Property Point(i As Integer) As IPoint Implements IPointCollection.Point
            Get
                Dim at = Locate(i, False)
                Return at.Part.Pts(at.Index).ToPoint(SpatialReference)
            End Get
        End Property

        Public Sub UpdatePoint(i As Integer, p As IPoint) Implements IPointCollection.UpdatePoint
            Dim at = Locate(i, False)
            at.Part.Pts(at.Index) = Vertex.FromPoint(p)
        End Sub

        Public Sub AddPoint(inPoint As IPoint, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements IPointCollection.AddPoint
            Dim total = PointCount, position = GeometryOps.InsertPosition(total, before, after)
            If Parts.Count = 0 Then Parts.Add(NewPart())
            If position >= total Then
                Parts.Last().Pts.Add(Vertex.FromPoint(inPoint))
            Else
                Dim at = Locate(position, False)
                at.Part.Pts.Insert(at.Index, Vertex.FromPoint(inPoint))
            End If
        End Sub

        ' ---- ISegmentCollection ----

        Public ReadOnly Property SegmentCount As Integer Implements ISegmentCollection.SegmentCount
            Get
                Return Parts.Sum(Function(p) p.SegmentCount)
            End Get
        End Property

        Public ReadOnly Property Segment(i As Integer) As ISegment Implements ISegmentCollection.Segment
            Get
                Dim at = Locate(i, True)
                Dim s = at.Part.Segment(at.Index)
                s.SpatialReference = SpatialReference
                Return s
            End Get
        End Property

        ''' <summary>A segment that does not start where the last part ends begins a new part.</summary>
        Public Sub AddSegment(inSegment As ISegment, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements ISegmentCollection.AddSegment
            Dim chain = CurveMath.SegmentVertices(inSegment)
            Dim b = GeometryOps.OptIndex(before), a = GeometryOps.OptIndex(after)
            If (b >= 0 OrElse a >= 0) AndAlso SegmentCount > 0 Then
                Dim position = If(b >= 0, b, a + 1)
                If position >= SegmentCount Then
                    Parts.Last().InsertChain(Parts.Last().SegmentCount, chain)
                Else
                    Dim at = Locate(position, True)
                    at.Part.InsertChain(at.Index, chain)
                End If
                Return
            End If
            Dim part = AddChain(chain)
            part?.LinkSegment(inSegment, part.Pts.Count - chain.Count)
        End Sub

        ''' <summary>Adds a chain to the last part, or as a new part where it does not start at the last part's end.</summary>
        Friend Function AddChain(chain As List(Of Vertex)) As PathBase
            If chain.Count = 0 Then Return Nothing
            Dim last = Parts.LastOrDefault()
            If last Is Nothing OrElse last.Pts.Count = 0 OrElse Not last.Pts.Last().SameXY(chain(0)) OrElse
               (RingParts AndAlso last.Pts.Count > 2 AndAlso last.Pts(0).SameXY(last.Pts.Last())) Then
                last = NewPart()
                Parts.Add(last)
            End If
            last.InsertChain(last.SegmentCount, chain)
            Return last
        End Function

        Public Sub AddSegmentCollection(Segments As ISegmentCollection) Implements ISegmentCollection.AddSegmentCollection
            For i = 0 To Segments.SegmentCount - 1
                AddChain(CurveMath.SegmentVertices(Segments.Segment(i)))
            Next
        End Sub

        Public Sub InsertSegmentCollection(Index As Integer, newSegments As ISegmentCollection) Implements ISegmentCollection.InsertSegmentCollection
            Dim chain = CurveMath.ChainVertices(Enumerable.Range(0, newSegments.SegmentCount).Select(Function(i) newSegments.Segment(i)))
            If Parts.Count = 0 OrElse Index >= SegmentCount Then
                AddChain(chain)
            Else
                Dim at = Locate(Index, True)
                at.Part.InsertChain(at.Index, chain)
            End If
        End Sub

        Public Sub SetCircle(cPoint As IPoint, circleRadius As Double) Implements ISegmentCollection.SetCircle
            Parts.Clear()
            Parts.Add(NewPart())
            Parts(0).SetCircle(cPoint, circleRadius)
        End Sub

        Public Sub SetRectangle(inEnvelope As IEnvelope) Implements ISegmentCollection.SetRectangle
            Parts.Clear()
            Parts.Add(NewPart())
            Parts(0).SetRectangle(inEnvelope)
        End Sub

        ''' <summary>
        ''' Does nothing in this stub. In ArcObjects, this call tells the geometry that its segments
        ''' were edited in place, so it can bring its cached state up to date.
        ''' </summary>
        Public Sub SegmentsChanged() Implements ISegmentCollection.SegmentsChanged
        End Sub

        Public Sub RemoveSegments(Index As Integer, count As Integer, closeGap As Boolean) Implements ISegmentCollection.RemoveSegments
            If count <= 0 Then Return
            Dim at = Locate(Index, True)
            at.Part.RemoveSegments(at.Index, count, closeGap)
            If at.Part.Pts.Count = 0 Then Parts.Remove(at.Part)
        End Sub

        ' ---- IGeometryCollection ----

        Public ReadOnly Property GeometryCount As Integer Implements IGeometryCollection.GeometryCount
            Get
                Return Parts.Count
            End Get
        End Property

        ''' <summary>The part itself: changes to it change this geometry.</summary>
        Public ReadOnly Property Geometry(Index As Integer) As IGeometry Implements IGeometryCollection.Geometry
            Get
                Parts(Index).SpatialReference = SpatialReference
                Return Parts(Index)
            End Get
        End Property

        ''' <summary>Adds a copy of a path or ring, or the parts of a polyline/polygon, or a segment as a part of its own.</summary>
        Public Sub AddGeometry(inGeometry As IGeometry, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements IGeometryCollection.AddGeometry
            Dim position = GeometryOps.InsertPosition(Parts.Count, before, after)
            For Each p In PartsOf(inGeometry)
                Parts.Insert(position, p)
                position += 1
            Next
        End Sub

        Private Function PartsOf(g As IGeometry) As List(Of PathBase)
            Dim result As New List(Of PathBase)
            Dim own = NewPart()
            If TypeOf g Is PathBase Then
                own.Pts = New List(Of Vertex)(DirectCast(g, PathBase).Pts)
                result.Add(own)
            ElseIf TypeOf g Is PolycurveBase Then
                For Each p In DirectCast(g, PolycurveBase).Parts
                    result.AddRange(PartsOf(p))
                Next
            ElseIf TypeOf g Is ISegment Then
                own.Pts = CurveMath.SegmentVertices(DirectCast(g, ISegment))
                result.Add(own)
            ElseIf TypeOf g Is IEnvelope Then
                own.SetRectangle(DirectCast(g, IEnvelope))
                result.Add(own)
            ElseIf g IsNot Nothing Then
                Dim copy = DirectCast(NtsBridge.FromNts(NtsBridge.ToNts(g), Nothing), IGeometry)
                If TypeOf copy Is PolycurveBase Then result.AddRange(PartsOf(copy))
            End If
            Return result
        End Function

        Public Sub AddGeometryCollection(newGeometries As IGeometryCollection) Implements IGeometryCollection.AddGeometryCollection
            For i = 0 To newGeometries.GeometryCount - 1
                Parts.AddRange(PartsOf(newGeometries.Geometry(i)))
            Next
        End Sub

        Public Sub RemoveGeometries(Index As Integer, count As Integer) Implements IGeometryCollection.RemoveGeometries
            Parts.RemoveRange(Index, count)
        End Sub
    End Class
End Namespace
