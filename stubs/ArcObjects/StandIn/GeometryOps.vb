' Plain stand-in for ESRI ArcObjects: the NetTopologySuite operations behind the stand-in geometry operators.
Imports Nts = NetTopologySuite.Geometries
Imports NetTopologySuite.Operation.Overlay
Imports NetTopologySuite.Operation.OverlayNG
Imports NtsGeometry = NetTopologySuite.Geometries.Geometry

Namespace ArcObjectsStandIn
    Friend Module GeometryOps
        ''' <summary>The XY tolerance of a spatial reference; 0.001 without one.</summary>
        Public Function ToleranceOf(sr As ISpatialReference) As Double
            Dim t = TryCast(sr, ISpatialReferenceTolerance)
            If t IsNot Nothing AndAlso t.XYTolerance > 0 Then Return t.XYTolerance
            Return 0.001
        End Function

        Public Function SameSpatialReference(a As ISpatialReference, b As ISpatialReference) As Boolean
            If a Is b Then Return True
            If a Is Nothing OrElse b Is Nothing Then Return False
            Dim ca = TryCast(a, IClone), cb = TryCast(b, IClone)
            Return ca IsNot Nothing AndAlso cb IsNot Nothing AndAlso ca.IsEqual(cb)
        End Function

        ''' <summary>An index given as an optional argument (before/after), or -1 when missing.</summary>
        Public Function OptIndex(o As Object) As Integer
            If o Is Nothing OrElse TypeOf o Is System.Reflection.Missing Then Return -1
            Return CInt(o)
        End Function

        ''' <summary>The position an AddPoint/AddSegment/AddGeometry call inserts at.</summary>
        Public Function InsertPosition(count As Integer, before As Object, after As Object) As Integer
            Dim b = OptIndex(before), a = OptIndex(after)
            If b >= 0 Then Return Math.Min(b, count)
            If a >= 0 Then Return Math.Min(a + 1, count)
            Return count
        End Function

        ''' <summary>A stand-in geometry of the given kind, made from the parts of the NetTopologySuite geometry that fit it.</summary>
        Public Function FromNtsAs(g As NtsGeometry, kind As esriGeometryType, sr As ISpatialReference) As IGeometry
            If g Is Nothing Then g = NtsBridge.Factory.CreateGeometryCollection()
            Select Case kind
                Case esriGeometryType.esriGeometryPoint
                    Dim pts = NtsBridge.PartsOfDimension(g, Nts.Dimension.Point)
                    Dim p As New PointClass With {.SpatialReference = sr}
                    If Not pts.IsEmpty Then p.SetVertex(Vertex.FromCoordinate(pts.Coordinate))
                    Return p
                Case esriGeometryType.esriGeometryMultipoint
                    Return NtsBridge.FromNts(NtsBridge.PartsOfDimension(g, Nts.Dimension.Point), sr)
                Case esriGeometryType.esriGeometryPolyline, esriGeometryType.esriGeometryPath, esriGeometryType.esriGeometryLine
                    Return NtsBridge.FromNts(MergeLines(NtsBridge.PartsOfDimension(g, Nts.Dimension.Curve)), sr)
                Case esriGeometryType.esriGeometryEnvelope
                    Dim e As New EnvelopeClass With {.SpatialReference = sr}
                    If Not g.IsEmpty Then e.PutCoords(g.EnvelopeInternal.MinX, g.EnvelopeInternal.MinY, g.EnvelopeInternal.MaxX, g.EnvelopeInternal.MaxY)
                    Return e
                Case Else
                    Return NtsBridge.FromNts(NtsBridge.PartsOfDimension(g, Nts.Dimension.Surface), sr)
            End Select
        End Function

        ''' <summary>Lines joined where they meet end to end, as the stand-in's polylines keep them.</summary>
        Public Function MergeLines(lines As NtsGeometry) As NtsGeometry
            If lines.NumGeometries < 2 Then Return lines
            Dim merger As New NetTopologySuite.Operation.Linemerge.LineMerger()
            merger.Add(lines)
            Return NtsBridge.Factory.BuildGeometry(merger.GetMergedLineStrings())
        End Function

        ''' <summary>A valid form of the geometry: invalid areas are mended, mixed collections unioned.</summary>
        Public Function Valid(g As NtsGeometry) As NtsGeometry
            If g.OgcGeometryType = Nts.OgcGeometryType.GeometryCollection AndAlso Not g.IsEmpty Then g = OverlayNGRobust.Union(g)
            If g.Dimension = Nts.Dimension.Surface AndAlso Not g.IsValid Then g = NetTopologySuite.Geometries.Utilities.GeometryFixer.Fix(g)
            Return g
        End Function

        ''' <summary>An overlay whose vertices closer than the tolerance count as one (as the spatial reference's XY tolerance does).</summary>
        Public Function Overlay(a As NtsGeometry, b As NtsGeometry, op As SpatialFunction, tolerance As Double) As NtsGeometry
            a = Valid(a) : b = Valid(b)
            If tolerance > 0 Then
                Try
                    Return OverlayNG.Overlay(a, b, op, New NetTopologySuite.Noding.Snap.SnappingNoder(tolerance))
                Catch ex As Exception
                End Try
            End If
            Return OverlayNGRobust.Overlay(a, b, op)
        End Function

        Public Function UnionAll(g As NtsGeometry) As NtsGeometry
            If g.IsEmpty Then Return g
            Return OverlayNGRobust.Union(Valid(g))
        End Function

        ''' <summary>ITopologicalOperator.Intersect: the common part of the requested dimension. Two areas meet in lines along their
        ''' shared boundary (1) or in points where their boundaries cross (0); curves meet in points where they cross.</summary>
        Public Function Intersect(a As GeometryBase, other As IGeometry, resultDimension As esriGeometryDimension) As IGeometry
            Dim kind As esriGeometryType, want As Integer
            Select Case resultDimension
                Case esriGeometryDimension.esriGeometry0Dimension : kind = esriGeometryType.esriGeometryMultipoint : want = 0
                Case esriGeometryDimension.esriGeometry1Dimension : kind = esriGeometryType.esriGeometryPolyline : want = 1
                Case Else : kind = esriGeometryType.esriGeometryPolygon : want = 2
            End Select
            Dim ga = a.ToNts(), gb = NtsBridge.ToNts(other), tol = a.Tolerance
            If other Is Nothing OrElse ga.IsEmpty OrElse gb.IsEmpty Then Return FromNtsAs(Nothing, kind, a.SpatialReference)
            Dim da = CInt(ga.Dimension), db = CInt(gb.Dimension), r As NtsGeometry
            If want = 2 OrElse da = 0 OrElse db = 0 Then
                r = Overlay(ga, gb, SpatialFunction.Intersection, tol)
            ElseIf want = 1 AndAlso (da < 2 OrElse db < 2) Then
                r = Overlay(ga, gb, SpatialFunction.Intersection, tol)
            Else
                r = Overlay(If(da = 2, Valid(ga).Boundary, ga), If(db = 2, Valid(gb).Boundary, gb), SpatialFunction.Intersection, tol)
            End If
            Return FromNtsAs(r, kind, a.SpatialReference)
        End Function

        ''' <summary>The pieces a cutter makes of an area or a curve, each with the side of the cutter it lies on; an empty list
        ''' when the cutter does not split the geometry.</summary>
        Public Function CutPieces(g As GeometryBase, cutter As IPolyline) As List(Of (Piece As NtsGeometry, Left As Boolean))
            Dim result As New List(Of (Piece As NtsGeometry, Left As Boolean))
            If g.IsEmpty OrElse cutter Is Nothing OrElse cutter.IsEmpty Then Return result
            Dim shape = Valid(g.ToNts()), cut = NtsBridge.ToNts(cutter), pieces As New List(Of NtsGeometry)
            Dim cutParts = DirectCast(cutter, CurveBase).MeasuredParts()
            If shape.Dimension = Nts.Dimension.Surface Then
                Dim noded = Overlay(shape.Boundary, cut, SpatialFunction.Union, g.Tolerance)
                Dim pz As New NetTopologySuite.Operation.Polygonize.Polygonizer()
                pz.Add(noded)
                For Each p As NtsGeometry In pz.GetPolygons()
                    If shape.Contains(p.InteriorPoint) Then pieces.Add(p)
                Next
            ElseIf shape.Dimension = Nts.Dimension.Curve Then
                Dim split = Overlay(shape, cut, SpatialFunction.Difference, 0)
                For i = 0 To split.NumGeometries - 1
                    pieces.Add(split.GetGeometryN(i))
                Next
            End If
            If pieces.Count < 2 Then Return result
            For Each p In pieces
                result.Add((p, IsLeftOf(p, cut, cutParts)))
            Next
            Return result
        End Function

        Private Function IsLeftOf(piece As NtsGeometry, cut As NtsGeometry, cutParts As List(Of List(Of Vertex))) As Boolean
            If piece.Dimension = Nts.Dimension.Surface Then
                Dim common = NtsBridge.PartsOfDimension(Overlay(piece.Boundary, cut, SpatialFunction.Intersection, 0), Nts.Dimension.Curve)
                If Not common.IsEmpty Then
                    Dim c = common.GetGeometryN(0).Coordinates
                    Dim mx = (c(0).X + c(1).X) / 2, my = (c(0).Y + c(1).Y) / 2
                    Dim near = CurveMath.Nearest(cutParts, mx, my, esriSegmentExtension.esriNoExtension)
                    Dim eps = Math.Max(1.0E-9, Math.Min(c(0).Distance(c(1)), piece.EnvelopeInternal.Diameter) * 0.001)
                    Dim lx = mx - near.DirY * eps, ly = my + near.DirX * eps
                    Dim rx = mx + near.DirY * eps, ry = my - near.DirX * eps
                    Dim leftIn = piece.Contains(NtsBridge.Factory.CreatePoint(New Nts.Coordinate(lx, ly)))
                    Dim rightIn = piece.Contains(NtsBridge.Factory.CreatePoint(New Nts.Coordinate(rx, ry)))
                    If leftIn <> rightIn Then Return leftIn
                End If
                Dim ip = piece.InteriorPoint.Coordinate
                Return Not CurveMath.Nearest(cutParts, ip.X, ip.Y, esriSegmentExtension.esriNoExtension).RightSide
            End If
            Dim line = DirectCast(piece, Nts.LineString), len = line.Length
            Dim mid = New NetTopologySuite.LinearReferencing.LengthIndexedLine(line).ExtractPoint(len / 2)
            Return Not CurveMath.Nearest(cutParts, mid.X, mid.Y, esriSegmentExtension.esriNoExtension).RightSide
        End Function

        ''' <summary>A NetTopologySuite predicate on two stand-in geometries; empty or missing geometries give False.</summary>
        Public Function Predicate(a As IGeometry, b As IGeometry, f As Func(Of NtsGeometry, NtsGeometry, Boolean)) As Boolean
            If a Is Nothing OrElse b Is Nothing OrElse a.IsEmpty OrElse b.IsEmpty Then Return False
            Dim ga = NtsBridge.ToNts(a), gb = NtsBridge.ToNts(b)
            Try
                Return f(ga, gb)
            Catch ex As Exception
                Return f(Valid(ga), Valid(gb))
            End Try
        End Function

        ''' <summary>IRelationalOperator.Contains. A point lies on a geometry within the XY tolerance; within the tolerance of
        ''' its boundary (an area's edge, a curve's end points) it is on the boundary, not inside. A line or an area is
        ''' contained when it lies within the tolerance of the container and (for an area container) reaches inside it by
        ''' more than the tolerance: a vertex within the tolerance of an edge counts as on it.</summary>
        Public Function Contains(container As IGeometry, contained As IGeometry) As Boolean
            If container Is Nothing OrElse contained Is Nothing OrElse container.IsEmpty OrElse contained.IsEmpty Then Return False
            Dim a = NtsBridge.ToNts(container), b = NtsBridge.ToNts(contained), tol = ToleranceOf(container.SpatialReference)
            If b.Dimension = Nts.Dimension.Point Then
                Dim edge = a.Boundary
                For Each c In b.Coordinates
                    Dim p = NtsBridge.Factory.CreatePoint(c)
                    If Not a.IsWithinDistance(p, tol) Then Return False
                    If a.Dimension <> Nts.Dimension.Point AndAlso Not edge.IsEmpty AndAlso edge.IsWithinDistance(p, tol) Then Return False
                Next
                Return True
            End If
            If b.Dimension > a.Dimension Then Return False
            Return Predicate(container, contained, Function(x, y)
                                                       If x.Contains(y) Then Return True
                                                       If Not x.IsWithinDistance(y, tol) OrElse Not x.Buffer(tol).Covers(y) Then Return False
                                                       Return x.Dimension <> Nts.Dimension.Surface OrElse x.Buffer(-tol).Intersects(y)
                                                   End Function)
        End Function

        ''' <summary>IRelationalOperator.Touches: the geometries meet only on their boundaries; points count as on a boundary
        ''' within the XY tolerance, and geometries as meeting when they are apart by no more than it.</summary>
        Public Function Touches(a As GeometryBase, other As IGeometry) As Boolean
            Dim tol = a.Tolerance
            Return Predicate(a, other, Function(x, y)
                                           If x.Dimension = Nts.Dimension.Point OrElse y.Dimension = Nts.Dimension.Point Then
                                               Dim pts = If(x.Dimension = Nts.Dimension.Point, x, y), other2 = If(x.Dimension = Nts.Dimension.Point, y, x)
                                               If other2.Dimension <> Nts.Dimension.Point Then
                                                   Dim edge = other2.Boundary
                                                   Dim onEdge = pts.Coordinates.Where(Function(c) Not edge.IsEmpty AndAlso edge.IsWithinDistance(NtsBridge.Factory.CreatePoint(c), tol)).Count()
                                                   Dim inside = pts.Coordinates.Where(Function(c) other2.IsWithinDistance(NtsBridge.Factory.CreatePoint(c), tol)).Count()
                                                   Return onEdge > 0 AndAlso onEdge = inside
                                               End If
                                           End If
                                           Return x.Touches(y) OrElse (Not x.Intersects(y) AndAlso x.IsWithinDistance(y, tol))
                                       End Function)
        End Function

        ''' <summary>IRelationalOperator.Equals: the same point set, vertices within the XY tolerance counting as the same.</summary>
        Public Function SpatiallyEqual(a As GeometryBase, b As IGeometry) As Boolean
            If b Is Nothing Then Return False
            If a.IsEmpty OrElse b.IsEmpty Then Return a.IsEmpty AndAlso b.IsEmpty
            Dim tol = a.Tolerance
            Return Predicate(a, b, Function(x, y) x.Dimension = y.Dimension AndAlso
                (x.EqualsTopologically(y) OrElse (x.Buffer(tol).Covers(y) AndAlso y.Buffer(tol).Covers(x))))
        End Function
    End Module
End Namespace
