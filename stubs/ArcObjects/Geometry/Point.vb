' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.Point.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("c8086168-bbf0-d3d7-8dd5-cc8b4158b283"), CoClass(GetType(PointClass))>
    Public Interface Point
        Inherits IPoint
    End Interface
End Namespace
