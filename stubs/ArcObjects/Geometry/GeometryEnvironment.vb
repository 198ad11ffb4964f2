' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.GeometryEnvironment.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("b7cb810c-4098-e66d-002a-7ad3dfd94503"), CoClass(GetType(GeometryEnvironmentClass))>
    Public Interface GeometryEnvironment
        Inherits IGeometryEnvironment
    End Interface
End Namespace
