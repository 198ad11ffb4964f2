' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.GeometryBag.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("71cf60bc-2440-e64e-a62a-8554e2e86352"), CoClass(GetType(GeometryBagClass))>
    Public Interface GeometryBag
        Inherits IGeometryBag
    End Interface
End Namespace
