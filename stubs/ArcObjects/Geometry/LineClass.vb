' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.LineClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class LineClass
        Implements Line, ILine, ISegment, ICurve, IGeometry, IConstructLine

        Public Sub PutCoords(fromPoint As IPoint, toPoint As IPoint) Implements ILine.PutCoords
            Me.FromPoint = fromPoint
            Me.ToPoint = toPoint
        End Sub

        Public ReadOnly Property Length As Double Implements ICurve.Length
            Get
                If FromPoint Is Nothing OrElse ToPoint Is Nothing Then Return 0
                Return Math.Sqrt((ToPoint.X - FromPoint.X) ^ 2 + (ToPoint.Y - FromPoint.Y) ^ 2)
            End Get
        End Property

        Public ReadOnly Property Angle As Double Implements ILine.Angle
            Get
                If FromPoint Is Nothing OrElse ToPoint Is Nothing Then Return 0
                Return Math.Atan2(ToPoint.Y - FromPoint.Y, ToPoint.X - FromPoint.X)
            End Get
        End Property

        Public Sub SplitAtDistance(distances As Double, asRatio As Boolean, <Out> ByRef fromSegment As ISegment, <Out> ByRef toSegment As ISegment) Implements ISegment.SplitAtDistance
        End Sub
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
        Public Sub ConstructAngleBisector(from As IPoint, through As IPoint, [to] As IPoint, Length As Double, useAcuteAngle As Boolean) Implements IConstructLine.ConstructAngleBisector
        End Sub
    End Class
End Namespace
