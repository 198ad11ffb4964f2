' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IConstructPoint.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("f3155d3c-238c-7339-3a7e-4df7be554f68"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IConstructPoint
        Sub ConstructAlong(curve As ICurve, extension As esriSegmentExtension, distance As Double, asRatio As Boolean)
    End Interface
End Namespace
