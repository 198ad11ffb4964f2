' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriScreenCache.

Namespace ESRI.ArcGIS.Display
    Public Enum esriScreenCache
        esriAllScreenCaches = -2
        esriNoScreenCache = -1
    End Enum
End Namespace
