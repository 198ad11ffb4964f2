' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriGradientFillStyle.

Namespace ESRI.ArcGIS.Display
    Public Enum esriGradientFillStyle
        esriGFSLinear = 0
        esriGFSRectangular = 1
        esriGFSCircular = 2
        esriGFSBuffered = 3
    End Enum
End Namespace
