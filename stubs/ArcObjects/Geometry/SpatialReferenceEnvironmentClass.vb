' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.SpatialReferenceEnvironmentClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class SpatialReferenceEnvironmentClass
        Implements SpatialReferenceEnvironment, ISpatialReferenceFactory3, ISpatialReferenceFactory2, ISpatialReferenceFactory

    End Class
End Namespace
