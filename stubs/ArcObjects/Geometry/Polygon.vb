' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.Polygon.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("91bcaea0-45b5-881a-398f-3eb3e8055f37"), CoClass(GetType(PolygonClass))>
    Public Interface Polygon
        Inherits IPolygon
    End Interface
End Namespace
