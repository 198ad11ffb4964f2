' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.esriSegmentExtension.

Namespace ESRI.ArcGIS.Geometry
    Public Enum esriSegmentExtension
        esriNoExtension = 0
        esriExtendTangentAtFrom = 1
        esriExtendEmbeddedAtFrom = 2
        esriExtendPerpendicularAtFrom = 3
        esriExtendTangentAtTo = 4
        esriExtendTangents = 5
        esriExtendEmbeddedAtTo = 8
        esriExtendEmbedded = 10
        esriExtendPerpendicularAtTo = 12
    End Enum
End Namespace
