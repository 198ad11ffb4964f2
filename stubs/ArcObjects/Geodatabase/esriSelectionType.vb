' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriSelectionType.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriSelectionType
        esriSelectionTypeIDSet = 1
        esriSelectionTypeSnapshot = 2
        esriSelectionTypeHybrid = 3
    End Enum
End Namespace
