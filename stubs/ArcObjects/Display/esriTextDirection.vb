' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriTextDirection.

Namespace ESRI.ArcGIS.Display
    Public Enum esriTextDirection
        esriTDHorizontal = 0
        esriTDAngle = 1
        esriTDVertical = 2
    End Enum
End Namespace
