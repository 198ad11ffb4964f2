' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriDrawStyle.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriDrawStyle
        esriDSNormal = 0
        esriDSVertices = 1
        esriDSRenderer = 2
    End Enum
End Namespace
