' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriColorRampAlgorithm.

Namespace ESRI.ArcGIS.Display
    Public Enum esriColorRampAlgorithm
        esriHSVAlgorithm = 0
        esriCIELabAlgorithm = 1
        esriLabLChAlgorithm = 2
    End Enum
End Namespace
