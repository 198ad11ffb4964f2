' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriSimpleFillStyle.

Namespace ESRI.ArcGIS.Display
    Public Enum esriSimpleFillStyle
        esriSFSSolid = 0
        esriSFSNull = 1
        esriSFSHollow = 1
        esriSFSHorizontal = 2
        esriSFSVertical = 3
        esriSFSForwardDiagonal = 4
        esriSFSBackwardDiagonal = 5
        esriSFSCross = 6
        esriSFSDiagonalCross = 7
    End Enum
End Namespace
