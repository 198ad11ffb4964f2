' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriLineJoinStyle.

Namespace ESRI.ArcGIS.Display
    Public Enum esriLineJoinStyle
        esriLJSMitre = 0
        esriLJSRound = 1
        esriLJSBevel = 2
    End Enum
End Namespace
