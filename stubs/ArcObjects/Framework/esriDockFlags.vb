' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.esriDockFlags.

Namespace ESRI.ArcGIS.Framework
    Public Enum esriDockFlags
        esriDockShow = 0
        esriDockHide = 1
        esriDockLeft = 2
        esriDockRight = 4
        esriDockTop = 8
        esriDockBottom = 16
        esriDockTabbed = 32
        esriDockFloat = 64
        esriDockUnPinned = 128
        esriDockToggle = 256
        esriDockFloating = 64
    End Enum
End Namespace
