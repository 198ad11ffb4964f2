' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriSimpleLineStyle.

Namespace ESRI.ArcGIS.Display
    Public Enum esriSimpleLineStyle
        esriSLSSolid = 0
        esriSLSDash = 1
        esriSLSDot = 2
        esriSLSDashDot = 3
        esriSLSDashDotDot = 4
        esriSLSNull = 5
        esriSLSInsideFrame = 6
    End Enum
End Namespace
