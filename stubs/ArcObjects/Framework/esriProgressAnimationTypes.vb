' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.esriProgressAnimationTypes.

Namespace ESRI.ArcGIS.Framework
    Public Enum esriProgressAnimationTypes
        esriProgressSpiral = 0
        esriProgressGlobe = 1
        esriDownloadFile = 2
        esriDownloadMap = 3
        esriPrintFile = 4
    End Enum
End Namespace
