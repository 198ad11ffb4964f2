' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.esriGeometryHitPartType.

Namespace ESRI.ArcGIS.Geometry
    Public Enum esriGeometryHitPartType
        esriGeometryPartNone = 0
        esriGeometryPartVertex = 1
        esriGeometryPartBoundary = 4
        esriGeometryPartMidpoint = 8
        esriGeometryPartEndpoint = 16
        esriGeometryPartCentroid = 32
    End Enum
End Namespace
