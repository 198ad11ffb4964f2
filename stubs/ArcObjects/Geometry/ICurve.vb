' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ICurve.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("ec8776d9-fbaa-773a-ac35-234072191178"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICurve
        Inherits IGeometry
        ReadOnly Property Length As Double
        Property FromPoint As IPoint
        Property ToPoint As IPoint
        ReadOnly Property IsClosed As Boolean
        Sub QueryPoint(extension As esriSegmentExtension, DistanceAlongCurve As Double, asRatio As Boolean, outPoint As IPoint)
        Sub QueryPointAndDistance(extension As esriSegmentExtension, inPoint As IPoint, asRatio As Boolean, outPoint As IPoint, ByRef DistanceAlongCurve As Double, ByRef distanceFromCurve As Double, ByRef bRightSide As Boolean)
        Sub QueryTangent(extension As esriSegmentExtension, DistanceAlongCurve As Double, asRatio As Boolean, Length As Double, tangent As ILine)
        Sub ReverseOrientation()
        Sub QueryToPoint(ToPoint As IPoint)
        Sub QueryNormal(extension As esriSegmentExtension, DistanceAlongCurve As Double, asRatio As Boolean, Length As Double, normal As ILine)
        Sub GetSubcurve(fromDistance As Double, toDistance As Double, asRatio As Boolean, <Out> ByRef outSubcurve As ICurve)
    End Interface
End Namespace
