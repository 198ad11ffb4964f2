' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeometryBridge2.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("15c883da-5d78-7edb-2e01-8aadc554dccc"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryBridge2
        Inherits IGeometryBridge
        Sub AddWKSPoints(pPointCollection As IPointCollection4, ByRef pointStructures As WKSPoint())
        Sub AddWKSPointZs(pPointCollection As IPointCollection4, ByRef pointStructures As WKSPointZ())
        Sub QueryWKSPointZs(pPointCollection As IPointCollection4, Index As Integer, ByRef pointStructures As WKSPointZ())
        Sub SetPoints(pPointCollection As IPointCollection4, ByRef newPoints As IPoint())
    End Interface
End Namespace
