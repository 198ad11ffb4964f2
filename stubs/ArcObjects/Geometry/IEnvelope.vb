' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IEnvelope.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("3ed2846b-40fd-e20f-5c7c-1e75fe3d0f42"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnvelope
        Inherits IGeometry
        Property XMin As Double
        Property YMin As Double
        Property XMax As Double
        Property YMax As Double
        Property Width As Double
        Property Height As Double
        Sub PutCoords(XMin As Double, YMin As Double, XMax As Double, YMax As Double)
        Sub QueryCoords(<Out> ByRef XMin As Double, <Out> ByRef YMin As Double, <Out> ByRef XMax As Double, <Out> ByRef YMax As Double)
        Sub CenterAt(p As IPoint)
        Sub Expand(dx As Double, dy As Double, asRatio As Boolean)
        Sub Union(inEnvelope As IEnvelope)
        Sub Intersect(inEnvelope As IEnvelope)
        Property LowerLeft As IPoint
        Property LowerRight As IPoint
        Property UpperLeft As IPoint
        Property UpperRight As IPoint
    End Interface
End Namespace
