' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriRelCardinality.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriRelCardinality
        esriRelCardinalityOneToOne = 1
        esriRelCardinalityOneToMany = 2
        esriRelCardinalityManyToMany = 3
    End Enum
End Namespace
