' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.esriAnchorPointEnum.

Namespace ESRI.ArcGIS.Carto
    Public Enum esriAnchorPointEnum
        esriTopLeftCorner = 0
        esriTopMidPoint = 1
        esriTopRightCorner = 2
        esriLeftMidPoint = 3
        esriCenterPoint = 4
        esriRightMidPoint = 5
        esriBottomLeftCorner = 6
        esriBottomMidPoint = 7
        esriBottomRightCorner = 8
    End Enum
End Namespace
