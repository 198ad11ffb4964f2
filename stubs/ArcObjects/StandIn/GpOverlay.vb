' Plain stand-in for ESRI ArcObjects: the overlays behind the stand-in Intersect and Union tools, on NetTopologySuite.
Imports NetTopologySuite.Geometries
Imports NetTopologySuite.Geometries.Prepared
Imports NetTopologySuite.Index.Strtree
Imports NetTopologySuite.Operation.Overlay
Imports NetTopologySuite.Operation.OverlayNG
Imports NtsGeometry = NetTopologySuite.Geometries.Geometry

Namespace ArcObjectsStandIn
    ''' <summary>A feature of one of a tool's inputs: the input's place, the object id, the shape.</summary>
    Friend Class GpPiece
        Friend Input As Integer
        Friend Oid As Integer
        Friend Shape As NtsGeometry
    End Class

    Friend Module GpOverlay
        ''' <summary>The common part of two geometries in the dimension wanted, as ITopologicalOperator.Intersect finds it:
        ''' two areas meet in lines along their common boundary, or in points where their boundaries cross.</summary>
        Friend Function IntersectAt(a As NtsGeometry, b As NtsGeometry, want As Integer, tol As Double) As NtsGeometry
            Dim da = CInt(a.Dimension), db = CInt(b.Dimension), r As NtsGeometry
            If want = 2 OrElse da = 0 OrElse db = 0 OrElse (want = 1 AndAlso (da < 2 OrElse db < 2)) Then
                r = GeometryOps.Overlay(a, b, SpatialFunction.Intersection, tol)
            Else
                r = GeometryOps.Overlay(If(da = 2, GeometryOps.Valid(a).Boundary, a), If(db = 2, GeometryOps.Valid(b).Boundary, b), SpatialFunction.Intersection, tol)
            End If
            Return NtsBridge.PartsOfDimension(r, CType(want, Dimension))
        End Function

        ''' <summary>The union of the geometries as one.</summary>
        Friend Function UnionOf(parts As IEnumerable(Of NtsGeometry)) As NtsGeometry
            Dim list = parts.ToList()
            If list.Count = 1 Then Return list(0)
            Return GeometryOps.UnionAll(NtsBridge.Factory.BuildGeometry(list))
        End Function

        ''' <summary>An index of the pieces by their envelopes.</summary>
        Friend Function IndexOf(pieces As List(Of GpPiece)) As STRtree(Of GpPiece)
            Dim tree As New STRtree(Of GpPiece)()
            For Each p In pieces
                If p.Shape IsNot Nothing AndAlso Not p.Shape.IsEmpty Then tree.Insert(p.Shape.EnvelopeInternal, p)
            Next
            tree.Build()
            Return tree
        End Function

        ''' <summary>The faces the boundaries of the areas cut the plane into (holes enclosed by areas included), each with the
        ''' areas that cover it.</summary>
        Friend Function Faces(areas As List(Of GpPiece), ctx As GpContext) As List(Of KeyValuePair(Of NtsGeometry, List(Of GpPiece)))
            Dim result As New List(Of KeyValuePair(Of NtsGeometry, List(Of GpPiece)))
            Dim valid = areas.Where(Function(p) p.Shape IsNot Nothing AndAlso Not p.Shape.IsEmpty).
                              Select(Function(p) New GpPiece With {.Input = p.Input, .Oid = p.Oid, .Shape = GeometryOps.Valid(p.Shape)}).ToList()
            If valid.Count = 0 Then Return result
            Dim lines = NtsBridge.Factory.BuildGeometry(valid.Select(Function(p) p.Shape.Boundary).ToList())
            Dim noded = OverlayNGRobust.Union(lines)
            Dim polygonizer As New NetTopologySuite.Operation.Polygonize.Polygonizer()
            polygonizer.Add(noded)
            Dim prepared As New Dictionary(Of GpPiece, IPreparedGeometry)
            For Each p In valid
                prepared(p) = PreparedGeometryFactory.Prepare(p.Shape)
            Next
            Dim tree = IndexOf(valid)
            Dim faceList = polygonizer.GetPolygons().ToList()
            For i = 0 To faceList.Count - 1
                ctx.Step(i, faceList.Count)
                Dim face = faceList(i)
                If face.Area <= 0 Then Continue For
                Dim inside = face.InteriorPoint
                Dim cover = tree.Query(inside.EnvelopeInternal).Where(Function(p) prepared(p).Intersects(inside)).
                                 OrderBy(Function(p) p.Input).ThenBy(Function(p) p.Oid).ToList()
                result.Add(New KeyValuePair(Of NtsGeometry, List(Of GpPiece))(face, cover))
            Next
            Return result
        End Function
    End Module
End Namespace
