' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.esriSelectionResultEnum.

Namespace ESRI.ArcGIS.Carto
    Public Enum esriSelectionResultEnum
        esriSelectionResultNew = 0
        esriSelectionResultAdd = 1
        esriSelectionResultSubtract = 2
        esriSelectionResultAnd = 3
        esriSelectionResultXOR = 4
    End Enum
End Namespace
