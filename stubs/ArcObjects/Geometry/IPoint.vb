' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IPoint.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("72f601ba-36d3-68c9-94d9-d71b4389b841"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPoint
        Inherits IGeometry
        Property X As Double
        Property Y As Double
        Property Z As Double
        Property M As Double
        Property ID As Integer
        Sub PutCoords(X As Double, Y As Double)
        Sub QueryCoords(<Out> ByRef X As Double, <Out> ByRef Y As Double)
    End Interface
End Namespace
