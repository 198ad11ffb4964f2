' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.SpatialReferenceEnvironment.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("5a7bc192-1231-e64e-9030-7d0e50513fdf"), CoClass(GetType(SpatialReferenceEnvironmentClass))>
    Public Interface SpatialReferenceEnvironment
        Inherits ISpatialReferenceFactory3
    End Interface
End Namespace
