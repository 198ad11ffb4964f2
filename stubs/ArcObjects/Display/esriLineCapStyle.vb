' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriLineCapStyle.

Namespace ESRI.ArcGIS.Display
    Public Enum esriLineCapStyle
        esriLCSButt = 0
        esriLCSRound = 1
        esriLCSSquare = 2
    End Enum
End Namespace
