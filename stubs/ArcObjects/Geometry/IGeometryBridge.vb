' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeometryBridge.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("7def6e17-266b-f109-5695-6181f39280bb"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryBridge
        Sub ReplaceSegments(pSegmentCollection As ISegmentCollection, Index As Integer, goingAway As Integer, ByRef newSegments As ISegment())
    End Interface
End Namespace
