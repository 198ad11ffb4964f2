' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.PolylineClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class PolylineClass
        Implements IPolyline, IPointCollection, IPointCollection4, ISegmentCollection, IGeometryCollection, ITopologicalOperator, ITopologicalOperator2, IRelationalOperator, IPolycurve, ICurve, IGeometry, IZAware

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public Sub Generalize(maxAllowableOffset As Double) Implements IPolycurve.Generalize
        End Sub
        Public Sub Densify(maxSegmentLength As Double, maxDeviation As Double) Implements IPolycurve.Densify
        End Sub
        Public Sub SplitAtPoint(splitPoint As IPoint, projectOnto As Boolean, createPart As Boolean, <Out> ByRef SplitHappened As Boolean, <Out> ByRef newPartIndex As Integer, <Out> ByRef newSegmentIndex As Integer) Implements IPolycurve.SplitAtPoint
        End Sub
        Public Property Length As Double Implements ICurve.Length
        Public Property FromPoint As IPoint Implements ICurve.FromPoint
        Public Property ToPoint As IPoint Implements ICurve.ToPoint
        Public Property IsClosed As Boolean Implements ICurve.IsClosed
        Public Sub QueryPoint(extension As esriSegmentExtension, DistanceAlongCurve As Double, asRatio As Boolean, outPoint As IPoint) Implements ICurve.QueryPoint
        End Sub
        Public Sub QueryPointAndDistance(extension As esriSegmentExtension, inPoint As IPoint, asRatio As Boolean, outPoint As IPoint, ByRef DistanceAlongCurve As Double, ByRef distanceFromCurve As Double, ByRef bRightSide As Boolean) Implements ICurve.QueryPointAndDistance
        End Sub
        Public Sub QueryTangent(extension As esriSegmentExtension, DistanceAlongCurve As Double, asRatio As Boolean, Length As Double, tangent As ILine) Implements ICurve.QueryTangent
        End Sub
        Public Sub ReverseOrientation() Implements ICurve.ReverseOrientation
        End Sub
        Public Sub QueryToPoint(ToPoint As IPoint) Implements ICurve.QueryToPoint
        End Sub
        Public Sub QueryNormal(extension As esriSegmentExtension, DistanceAlongCurve As Double, asRatio As Boolean, Length As Double, normal As ILine) Implements ICurve.QueryNormal
        End Sub
        Public Sub GetSubcurve(fromDistance As Double, toDistance As Double, asRatio As Boolean, <Out> ByRef outSubcurve As ICurve) Implements ICurve.GetSubcurve
        End Sub
        Public Property GeometryType As esriGeometryType Implements IGeometry.GeometryType
        Public Property Dimension As esriGeometryDimension Implements IGeometry.Dimension
        Public Property SpatialReference As ISpatialReference Implements IGeometry.SpatialReference
        Public Property IsEmpty As Boolean Implements IGeometry.IsEmpty
        Public Sub SetEmpty() Implements IGeometry.SetEmpty
        End Sub
        Public Property Envelope As IEnvelope Implements IGeometry.Envelope
        Public Sub QueryEnvelope(outEnvelope As IEnvelope) Implements IGeometry.QueryEnvelope
        End Sub
        Public Sub Project(newReferenceSystem As ISpatialReference) Implements IGeometry.Project
        End Sub
        Public Sub SnapToSpatialReference() Implements IGeometry.SnapToSpatialReference
        End Sub
        Public Property PointCount As Integer Implements IPointCollection.PointCount
        Public ReadOnly Property Point(i As Integer) As IPoint Implements IPointCollection.Point
            Get
                Return StandInBag.GetValue(Of IPoint)(_bag, "Point", i)
            End Get
        End Property
        Public Sub UpdatePoint(i As Integer, p As IPoint) Implements IPointCollection.UpdatePoint
        End Sub
        Public Sub AddPoint(inPoint As IPoint, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements IPointCollection.AddPoint
        End Sub
        Public Property SegmentCount As Integer Implements ISegmentCollection.SegmentCount
        Public ReadOnly Property Segment(i As Integer) As ISegment Implements ISegmentCollection.Segment
            Get
                Return StandInBag.GetValue(Of ISegment)(_bag, "Segment", i)
            End Get
        End Property
        Public Sub AddSegment(inSegment As ISegment, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements ISegmentCollection.AddSegment
        End Sub
        Public Sub AddSegmentCollection(Segments As ISegmentCollection) Implements ISegmentCollection.AddSegmentCollection
        End Sub
        Public Sub InsertSegmentCollection(Index As Integer, newSegments As ISegmentCollection) Implements ISegmentCollection.InsertSegmentCollection
        End Sub
        Public Sub SetCircle(cPoint As IPoint, circleRadius As Double) Implements ISegmentCollection.SetCircle
        End Sub
        Public Sub SetRectangle(inEnvelope As IEnvelope) Implements ISegmentCollection.SetRectangle
        End Sub
        Public Sub SegmentsChanged() Implements ISegmentCollection.SegmentsChanged
        End Sub
        Public Sub RemoveSegments(Index As Integer, count As Integer, closeGap As Boolean) Implements ISegmentCollection.RemoveSegments
        End Sub
        Public Property GeometryCount As Integer Implements IGeometryCollection.GeometryCount
        Public ReadOnly Property Geometry(Index As Integer) As IGeometry Implements IGeometryCollection.Geometry
            Get
                Return StandInBag.GetValue(Of IGeometry)(_bag, "Geometry", Index)
            End Get
        End Property
        Public Sub AddGeometry(inGeometry As IGeometry, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements IGeometryCollection.AddGeometry
        End Sub
        Public Sub AddGeometryCollection(newGeometries As IGeometryCollection) Implements IGeometryCollection.AddGeometryCollection
        End Sub
        Public Sub RemoveGeometries(Index As Integer, count As Integer) Implements IGeometryCollection.RemoveGeometries
        End Sub
        Public Property Boundary As IGeometry Implements ITopologicalOperator.Boundary
        Public Function Buffer(distance As Double) As IGeometry Implements ITopologicalOperator.Buffer
            Return Nothing
        End Function
        Public Function ConvexHull() As IGeometry Implements ITopologicalOperator.ConvexHull
            Return Nothing
        End Function
        Public Sub ConstructUnion(geometries As IEnumGeometry) Implements ITopologicalOperator.ConstructUnion
        End Sub
        Public Function Difference(other As IGeometry) As IGeometry Implements ITopologicalOperator.Difference
            Return Nothing
        End Function
        Public Function Intersect(other As IGeometry, resultDimension As esriGeometryDimension) As IGeometry Implements ITopologicalOperator.Intersect
            Return Nothing
        End Function
        Public Function Union(other As IGeometry) As IGeometry Implements ITopologicalOperator.Union
            Return Nothing
        End Function
        Public Sub Simplify() Implements ITopologicalOperator.Simplify
        End Sub
        Public Sub Clip(clipperEnvelope As IEnvelope) Implements ITopologicalOperator.Clip
        End Sub
        Public Sub Cut(cutter As IPolyline, <Out> ByRef leftGeom As IGeometry, <Out> ByRef rightGeom As IGeometry) Implements ITopologicalOperator.Cut
        End Sub
        Public Property IsKnownSimple As Boolean Implements ITopologicalOperator2.IsKnownSimple
        Public Sub ClipToDomain() Implements ITopologicalOperator2.ClipToDomain
        End Sub
        Public Function Contains(other As IGeometry) As Boolean Implements IRelationalOperator.Contains
            Return Nothing
        End Function
        Public Function Crosses(other As IGeometry) As Boolean Implements IRelationalOperator.Crosses
            Return Nothing
        End Function
        Public Function Disjoint(other As IGeometry) As Boolean Implements IRelationalOperator.Disjoint
            Return Nothing
        End Function
        Public Function Equals(other As IGeometry) As Boolean Implements IRelationalOperator.Equals
            Return Nothing
        End Function
        Public Function Overlaps(other As IGeometry) As Boolean Implements IRelationalOperator.Overlaps
            Return Nothing
        End Function
        Public Function Touches(other As IGeometry) As Boolean Implements IRelationalOperator.Touches
            Return Nothing
        End Function
        Public Function Within(other As IGeometry) As Boolean Implements IRelationalOperator.Within
            Return Nothing
        End Function
        Public Property ZAware As Boolean Implements IZAware.ZAware
        Public Sub DropZs() Implements IZAware.DropZs
        End Sub
    End Class
End Namespace
