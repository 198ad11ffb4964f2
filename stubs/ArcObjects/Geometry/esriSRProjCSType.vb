' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.esriSRProjCSType.

Namespace ESRI.ArcGIS.Geometry
    Public Enum esriSRProjCSType
        esriSRProjCS_WGS1984UTM_33N = 32633
        esriSRProjCS_World_EquidistantConic = 54027
    End Enum
End Namespace
