' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IProximityOperator.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("e46c961c-524f-f0d4-7d60-0c810d1a8cf3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IProximityOperator
        Function ReturnDistance(other As IGeometry) As Double
        Function ReturnNearestPoint(p As IPoint, extension As esriSegmentExtension) As IPoint
    End Interface
End Namespace
