' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.esriViewDrawPhase.

Namespace ESRI.ArcGIS.Carto
    Public Enum esriViewDrawPhase
        esriViewNone = 0
        esriViewBackground = 1
        esriViewGeography = 2
        esriViewGeoSelection = 4
        esriViewGraphics = 8
        esriViewGraphicSelection = 16
        esriViewForeground = 32
        esriViewAll = 255
    End Enum
End Namespace
