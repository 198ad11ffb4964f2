' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriJoinType.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriJoinType
        esriLeftInnerJoin = 0
        esriLeftOuterJoin = 1
    End Enum
End Namespace
