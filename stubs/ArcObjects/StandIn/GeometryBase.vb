' Plain stand-in for ESRI ArcObjects: the common ground of the stand-in geometries (operators handed on to NetTopologySuite).
Imports NetTopologySuite.Geometries
Imports NetTopologySuite.Operation.Distance
Imports NtsGeometry = NetTopologySuite.Geometries.Geometry

Namespace ArcObjectsStandIn
    ''' <summary>One vertex of a stand-in geometry.</summary>
    Friend Structure Vertex
        Public X As Double, Y As Double, Z As Double, M As Double, ID As Integer

        Public Sub New(x As Double, y As Double, Optional z As Double = Double.NaN, Optional m As Double = Double.NaN, Optional id As Integer = 0)
            Me.X = x : Me.Y = y : Me.Z = z : Me.M = m : Me.ID = id
        End Sub

        Public Shared Function FromPoint(p As IPoint) As Vertex
            Return New Vertex(p.X, p.Y, p.Z, p.M, p.ID)
        End Function

        Public Function ToPoint(sr As ISpatialReference) As IPoint
            Dim p As New PointClass()
            p.SetVertex(Me)
            p.SpatialReference = sr
            Return p
        End Function

        Public Function ToCoordinate() As Coordinate
            Return New CoordinateZ(X, Y, Z)
        End Function

        Public Shared Function FromCoordinate(c As Coordinate) As Vertex
            Return New Vertex(c.X, c.Y, c.Z)
        End Function

        Public Function SameXY(o As Vertex) As Boolean
            Return X = o.X AndAlso Y = o.Y
        End Function

        Public Function DistanceTo(o As Vertex) As Double
            Return Math.Sqrt((o.X - X) ^ 2 + (o.Y - Y) ^ 2)
        End Function

        Public Function MovedTo(nx As Double, ny As Double) As Vertex
            Return New Vertex(nx, ny, Z, M, ID)
        End Function
    End Structure

    ''' <summary>What every stand-in geometry shares: spatial reference, cloning, and the topological, relational,
    ''' proximity and 2D transformation operators, worked out by NetTopologySuite.</summary>
    Public MustInherit Class GeometryBase
        Implements IGeometry, IClone, ITopologicalOperator4, IRelationalOperator, IProximityOperator, ITransform2D, IZAware, IMAware, ISpatialIndex2

        Public Property SpatialReference As ISpatialReference Implements IGeometry.SpatialReference
        Public Property ZAware As Boolean Implements IZAware.ZAware
        Public Property MAware As Boolean Implements IMAware.MAware
        Public Property IsKnownSimple As Boolean Implements ITopologicalOperator2.IsKnownSimple

        Public MustOverride ReadOnly Property GeometryType As esriGeometryType Implements IGeometry.GeometryType
        Public MustOverride ReadOnly Property IsEmpty As Boolean Implements IGeometry.IsEmpty
        Public MustOverride Sub SetEmpty() Implements IGeometry.SetEmpty

        ''' <summary>The geometry as NetTopologySuite sees it.</summary>
        Friend MustOverride Function ToNts() As NtsGeometry
        ''' <summary>Replaces the content by the parts of a NetTopologySuite geometry that fit this kind of geometry.</summary>
        Friend MustOverride Sub SetFromNts(g As NtsGeometry)
        ''' <summary>Every vertex (for the envelope).</summary>
        Friend MustOverride Function AllVertices() As IEnumerable(Of Vertex)
        ''' <summary>Changes every vertex (for the 2D transformations).</summary>
        Friend MustOverride Sub MapVertices(f As Func(Of Vertex, Vertex))
        ''' <summary>A new empty geometry of the same kind.</summary>
        Protected MustOverride Function NewEmpty() As GeometryBase
        ''' <summary>Takes over the content (not the spatial reference) of another geometry of the same kind, as a deep copy.</summary>
        Protected MustOverride Sub CopyContentFrom(source As GeometryBase)

        ''' <summary>0 for points, 1 for curves, 2 for areas.</summary>
        Friend Overridable ReadOnly Property TopoDimension As Integer
            Get
                Select Case GeometryType
                    Case esriGeometryType.esriGeometryPoint, esriGeometryType.esriGeometryMultipoint : Return 0
                    Case esriGeometryType.esriGeometryPolygon, esriGeometryType.esriGeometryEnvelope : Return 2
                    Case Else : Return 1
                End Select
            End Get
        End Property

        Public ReadOnly Property Dimension As esriGeometryDimension Implements IGeometry.Dimension
            Get
                Return {esriGeometryDimension.esriGeometry0Dimension, esriGeometryDimension.esriGeometry1Dimension, esriGeometryDimension.esriGeometry2Dimension}(TopoDimension)
            End Get
        End Property

        Public Overridable ReadOnly Property Envelope As IEnvelope Implements IGeometry.Envelope
            Get
                Dim e As New EnvelopeClass()
                QueryEnvelope(e)
                Return e
            End Get
        End Property

        Public Sub QueryEnvelope(outEnvelope As IEnvelope) Implements IGeometry.QueryEnvelope
            Dim first = True, x0, y0, x1, y1 As Double
            For Each v In AllVertices()
                If first Then
                    x0 = v.X : x1 = v.X : y0 = v.Y : y1 = v.Y : first = False
                Else
                    x0 = Math.Min(x0, v.X) : x1 = Math.Max(x1, v.X) : y0 = Math.Min(y0, v.Y) : y1 = Math.Max(y1, v.Y)
                End If
            Next
            If first Then outEnvelope.SetEmpty() Else outEnvelope.PutCoords(x0, y0, x1, y1)
            outEnvelope.SpatialReference = SpatialReference
        End Sub

        ''' <summary>Projects the coordinates into the new spatial reference and takes it on. With the same system, or a missing
        ''' or unknown one on either side, the coordinates stay as they are (as ESRI does).</summary>
        Public Overridable Sub Project(newReferenceSystem As ISpatialReference) Implements IGeometry.Project
            Dim f = Projection.Transformer(SpatialReference, newReferenceSystem)
            If f IsNot Nothing AndAlso Not IsEmpty Then ProjectVertices(f)
            SpatialReference = newReferenceSystem
        End Sub

        ''' <summary>Changes the vertices by a projection (areas whose shape is not kept by vertices override this).</summary>
        Friend Overridable Sub ProjectVertices(f As Func(Of Vertex, Vertex))
            MapVertices(f)
        End Sub

        ''' <summary>
        ''' The empty body leaves every coordinate as it is in this stub, whereas ArcObjects snaps
        ''' the coordinates to the resolution grid of the spatial reference.
        ''' </summary>
        Public Sub SnapToSpatialReference() Implements IGeometry.SnapToSpatialReference
        End Sub

        ''' <summary>The XY tolerance of the spatial reference (0.001 without one).</summary>
        Friend ReadOnly Property Tolerance As Double
            Get
                Return GeometryOps.ToleranceOf(SpatialReference)
            End Get
        End Property

        ' ---- IClone ----

        Public Function Clone() As IClone Implements IClone.Clone
            Return CloneGeometry()
        End Function

        Friend Function CloneGeometry() As GeometryBase
            Dim c = NewEmpty()
            c.Assign(Me)
            Return c
        End Function

        Public Sub Assign(src As IClone) Implements IClone.Assign
            Dim g = DirectCast(src, GeometryBase)
            CopyContentFrom(g)
            SpatialReference = g.SpatialReference
            ZAware = g.ZAware
            MAware = g.MAware
            IsKnownSimple = g.IsKnownSimple
        End Sub

        Public Function IsEqual(other As IClone) As Boolean Implements IClone.IsEqual
            Dim g = TryCast(other, GeometryBase)
            If g Is Nothing OrElse g.GetType() IsNot [GetType]() Then Return False
            If Not GeometryOps.SameSpatialReference(SpatialReference, g.SpatialReference) Then Return False
            Dim a = AllVertices().ToList(), b = g.AllVertices().ToList()
            If a.Count <> b.Count Then Return False
            For i = 0 To a.Count - 1
                If Not a(i).SameXY(b(i)) Then Return False
            Next
            Return True
        End Function

        Public Function IsIdentical(other As IClone) As Boolean Implements IClone.IsIdentical
            Return other Is Me
        End Function

        ' ---- ITopologicalOperator ----

        Public Overridable ReadOnly Property Boundary As IGeometry Implements ITopologicalOperator.Boundary
            Get
                Dim b = ToNts().Boundary
                Return GeometryOps.FromNtsAs(b, If(TopoDimension = 2, esriGeometryType.esriGeometryPolyline, esriGeometryType.esriGeometryMultipoint), SpatialReference)
            End Get
        End Property

        Public Function Buffer(distance As Double) As IGeometry Implements ITopologicalOperator.Buffer
            Dim g = GeometryOps.Valid(ToNts())
            Return GeometryOps.FromNtsAs(g.Buffer(distance, 16), esriGeometryType.esriGeometryPolygon, SpatialReference)
        End Function

        Public Function ConvexHull() As IGeometry Implements ITopologicalOperator.ConvexHull
            Dim h = ToNts().ConvexHull()
            If h.IsEmpty Then Return GeometryOps.FromNtsAs(h, esriGeometryType.esriGeometryPolygon, SpatialReference)
            Return NtsBridge.FromNts(h, SpatialReference)
        End Function

        ''' <summary>This geometry becomes the union of the enumerated geometries (its former content is dropped).</summary>
        Public Sub ConstructUnion(geometries As IEnumGeometry) Implements ITopologicalOperator.ConstructUnion
            Dim parts As New List(Of NtsGeometry)
            geometries.Reset()
            Dim g = geometries.Next()
            While g IsNot Nothing
                If Not g.IsEmpty Then parts.Add(GeometryOps.Valid(NtsBridge.ToNts(g)))
                g = geometries.Next()
            End While
            geometries.Reset()
            Dim all = NtsBridge.PartsOfDimension(NtsBridge.Factory.BuildGeometry(parts), CType(TopoDimension, NetTopologySuite.Geometries.Dimension))
            SetFromNts(GeometryOps.UnionAll(all))
            IsKnownSimple = True
        End Sub

        Public Function Difference(other As IGeometry) As IGeometry Implements ITopologicalOperator.Difference
            Return GeometryOps.FromNtsAs(GeometryOps.Overlay(ToNts(), NtsBridge.ToNts(other), NetTopologySuite.Operation.Overlay.SpatialFunction.Difference, Tolerance), ResultType(), SpatialReference)
        End Function

        Public Function Intersect(other As IGeometry, resultDimension As esriGeometryDimension) As IGeometry Implements ITopologicalOperator.Intersect
            Return GeometryOps.Intersect(Me, other, resultDimension)
        End Function

        Public Function Union(other As IGeometry) As IGeometry Implements ITopologicalOperator.Union
            Dim kind = If(TopoDimension = 0, esriGeometryType.esriGeometryMultipoint, ResultType())
            Return GeometryOps.FromNtsAs(GeometryOps.Overlay(ToNts(), NtsBridge.ToNts(other), NetTopologySuite.Operation.Overlay.SpatialFunction.Union, Tolerance), kind, SpatialReference)
        End Function

        ''' <summary>The kind of geometry an operation on this one gives.</summary>
        Friend Function ResultType() As esriGeometryType
            Select Case TopoDimension
                Case 0 : Return GeometryType
                Case 1 : Return esriGeometryType.esriGeometryPolyline
                Case Else : Return esriGeometryType.esriGeometryPolygon
            End Select
        End Function

        ''' <summary>
        ''' Unless a subclass overrides it, this only marks the geometry as simple and leaves its
        ''' vertices untouched, whereas ArcObjects Simplify rewrites the geometry itself, for
        ''' example by reorienting rings or removing zero-length and overlapping segments.
        ''' </summary>
        Public Overridable Sub Simplify() Implements ITopologicalOperator.Simplify
            IsKnownSimple = True
        End Sub

        Public Sub Clip(clipperEnvelope As IEnvelope) Implements ITopologicalOperator.Clip
            If clipperEnvelope Is Nothing OrElse clipperEnvelope.IsEmpty Then SetEmpty() : Return
            Dim g = GeometryOps.Overlay(ToNts(), NtsBridge.EnvelopeToNts(clipperEnvelope), NetTopologySuite.Operation.Overlay.SpatialFunction.Intersection, 0)
            SetFromNts(g)
        End Sub

        Public Sub Cut(cutter As IPolyline, <Out> ByRef leftGeom As IGeometry, <Out> ByRef rightGeom As IGeometry) Implements ITopologicalOperator.Cut
            Dim pieces = GeometryOps.CutPieces(Me, cutter)
            Dim left = pieces.Where(Function(p) p.Left).Select(Function(p) p.Piece).ToList()
            Dim right = pieces.Where(Function(p) Not p.Left).Select(Function(p) p.Piece).ToList()
            If left.Count = 0 OrElse right.Count = 0 Then left.Clear() : right.Clear()
            leftGeom = GeometryOps.FromNtsAs(NtsBridge.Factory.BuildGeometry(left), ResultType(), SpatialReference)
            rightGeom = GeometryOps.FromNtsAs(NtsBridge.Factory.BuildGeometry(right), ResultType(), SpatialReference)
        End Sub

        ''' <summary>Every piece the cutter makes, one geometry each; an uncut geometry gives itself as the one piece.</summary>
        Public Function Cut2(cutter As IPolyline) As IGeometryCollection Implements ITopologicalOperator4.Cut2
            Dim bag As New GeometryBagClass With {.SpatialReference = SpatialReference}
            For Each p In GeometryOps.CutPieces(Me, cutter)
                bag.AddGeometry(GeometryOps.FromNtsAs(p.Piece, ResultType(), SpatialReference))
            Next
            If bag.GeometryCount = 0 Then bag.AddGeometry(CloneGeometry())
            Return bag
        End Function

        ''' <summary>
        ''' The empty body keeps coordinates that lie outside the spatial reference domain in this
        ''' stub, whereas ArcObjects clips the geometry to that domain.
        ''' </summary>
        Public Sub ClipToDomain() Implements ITopologicalOperator2.ClipToDomain
        End Sub

        ' ---- IRelationalOperator ----

        Public Function Contains(other As IGeometry) As Boolean Implements IRelationalOperator.Contains
            Return GeometryOps.Contains(Me, other)
        End Function

        Public Function Within(other As IGeometry) As Boolean Implements IRelationalOperator.Within
            If other Is Nothing Then Return False
            Return GeometryOps.Contains(other, Me)
        End Function

        Public Function Crosses(other As IGeometry) As Boolean Implements IRelationalOperator.Crosses
            Return GeometryOps.Predicate(Me, other, Function(a, b) a.Crosses(b))
        End Function

        Public Function Disjoint(other As IGeometry) As Boolean Implements IRelationalOperator.Disjoint
            If IsEmpty OrElse other Is Nothing OrElse other.IsEmpty Then Return True
            Return Not GeometryOps.Predicate(Me, other, Function(a, b) a.IsWithinDistance(b, Tolerance))
        End Function

        Public Overloads Function Equals(other As IGeometry) As Boolean Implements IRelationalOperator.Equals
            Return GeometryOps.SpatiallyEqual(Me, other)
        End Function

        Public Function Overlaps(other As IGeometry) As Boolean Implements IRelationalOperator.Overlaps
            Return GeometryOps.Predicate(Me, other, Function(a, b) a.Overlaps(b))
        End Function

        Public Function Touches(other As IGeometry) As Boolean Implements IRelationalOperator.Touches
            Return GeometryOps.Touches(Me, other)
        End Function

        ' ---- IProximityOperator ----

        Public Function ReturnDistance(other As IGeometry) As Double Implements IProximityOperator.ReturnDistance
            Return ToNts().Distance(NtsBridge.ToNts(other))
        End Function

        ''' <summary>
        ''' The extension argument is ignored here, so the nearest point always lies on the geometry
        ''' as it stands, whereas ArcObjects extends the end segments as that argument asks before
        ''' it searches.
        ''' </summary>
        Public Function ReturnNearestPoint(p As IPoint, extension As esriSegmentExtension) As IPoint Implements IProximityOperator.ReturnNearestPoint
            Dim c = DistanceOp.NearestPoints(ToNts(), NtsBridge.ToNts(p))(0)
            Return New Vertex(c.X, c.Y, c.Z).ToPoint(SpatialReference)
        End Function

        ' ---- ITransform2D ----

        Public Sub Move(dx As Double, dy As Double) Implements ITransform2D.Move
            MapVertices(Function(v) v.MovedTo(v.X + dx, v.Y + dy))
        End Sub

        Public Sub MoveVector(v As ILine) Implements ITransform2D.MoveVector
            Move(v.ToPoint.X - v.FromPoint.X, v.ToPoint.Y - v.FromPoint.Y)
        End Sub

        Public Overridable Sub Rotate(Origin As IPoint, rotationAngle As Double) Implements ITransform2D.Rotate
            Dim ox = Origin.X, oy = Origin.Y, c = Math.Cos(rotationAngle), s = Math.Sin(rotationAngle)
            MapVertices(Function(v) v.MovedTo(ox + (v.X - ox) * c - (v.Y - oy) * s, oy + (v.X - ox) * s + (v.Y - oy) * c))
        End Sub

        Public Overridable Sub Scale(Origin As IPoint, sx As Double, sy As Double) Implements ITransform2D.Scale
            Dim ox = Origin.X, oy = Origin.Y
            MapVertices(Function(v) v.MovedTo(ox + (v.X - ox) * sx, oy + (v.Y - oy) * sy))
        End Sub

        ''' <summary>
        ''' The empty body leaves the geometry unchanged in this stub, whereas ArcObjects applies
        ''' the given transformation to the coordinates in the given direction.
        ''' </summary>
        Public Sub Transform(direction As esriTransformDirection, Transformation As ITransformation) Implements ITransform2D.Transform
        End Sub

        ' ---- ISpatialIndex (nothing to index: the operators work without one) ----

        Public Property AllowIndexing As Boolean Implements ISpatialIndex.AllowIndexing

        Public Sub Invalidate() Implements ISpatialIndex.Invalidate
        End Sub

        ' ---- IZAware, IMAware ----

        Public Sub DropZs() Implements IZAware.DropZs
            MapVertices(Function(v) New Vertex(v.X, v.Y, Double.NaN, v.M, v.ID))
        End Sub

        Public Sub DropMs() Implements IMAware.DropMs
            MapVertices(Function(v) New Vertex(v.X, v.Y, v.Z, Double.NaN, v.ID))
        End Sub
    End Class
End Namespace
