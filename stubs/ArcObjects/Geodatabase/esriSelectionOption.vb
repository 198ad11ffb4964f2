' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriSelectionOption.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriSelectionOption
        esriSelectionOptionNormal = 1
        esriSelectionOptionOnlyOne = 2
        esriSelectionOptionEmpty = 3
    End Enum
End Namespace
