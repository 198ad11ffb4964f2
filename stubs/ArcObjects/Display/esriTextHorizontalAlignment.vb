' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriTextHorizontalAlignment.

Namespace ESRI.ArcGIS.Display
    Public Enum esriTextHorizontalAlignment
        esriTHALeft = 0
        esriTHACenter = 1
        esriTHARight = 2
        esriTHAFull = 3
    End Enum
End Namespace
