' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.GeometryEnvironmentClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class GeometryEnvironmentClass
        Implements GeometryEnvironment, IGeometryEnvironment, IGeometryBridge, IGeometryBridge2, IGeometryFactory, IGeometryFactory3

    End Class
End Namespace
