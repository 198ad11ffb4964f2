' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.esriTransformDirection.

Namespace ESRI.ArcGIS.Geometry
    Public Enum esriTransformDirection
        esriTransformForward = 0
        esriTransformReverse = 1
    End Enum
End Namespace
