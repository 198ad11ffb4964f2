' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriBalloonCalloutStyle.

Namespace ESRI.ArcGIS.Display
    Public Enum esriBalloonCalloutStyle
        esriBCSRectangle = 0
        esriBCSRoundedRectangle = 1
        esriBCSOval = 2
    End Enum
End Namespace
