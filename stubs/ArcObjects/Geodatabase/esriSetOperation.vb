' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriSetOperation.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriSetOperation
        esriSetUnion = 1
        esriSetIntersection = 2
        esriSetDifference = 3
        esriSetSymDifference = 4
    End Enum
End Namespace
