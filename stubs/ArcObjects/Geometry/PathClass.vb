' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.PathClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class PathClass
        Implements IPath, IPointCollection, ISegmentCollection, ICurve, IGeometry

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public Sub Generalize(maxAllowableOffset As Double) Implements IPath.Generalize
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
    End Class
End Namespace
