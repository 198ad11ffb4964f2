' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriDEExpandType.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriDEExpandType
        esriDEExpandNone = 0
        esriDEExpandChildren = 1
        esriDEExpandDescendants = 2
    End Enum
End Namespace
