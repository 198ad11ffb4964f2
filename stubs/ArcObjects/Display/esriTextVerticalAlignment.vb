' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriTextVerticalAlignment.

Namespace ESRI.ArcGIS.Display
    Public Enum esriTextVerticalAlignment
        esriTVATop = 0
        esriTVACenter = 1
        esriTVABaseline = 2
        esriTVABottom = 3
    End Enum
End Namespace
