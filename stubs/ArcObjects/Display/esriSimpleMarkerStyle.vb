' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriSimpleMarkerStyle.

Namespace ESRI.ArcGIS.Display
    Public Enum esriSimpleMarkerStyle
        esriSMSCircle = 0
        esriSMSSquare = 1
        esriSMSCross = 2
        esriSMSX = 3
        esriSMSDiamond = 4
    End Enum
End Namespace
