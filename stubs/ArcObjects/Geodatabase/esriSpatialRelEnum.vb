' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriSpatialRelEnum.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriSpatialRelEnum
        esriSpatialRelUndefined = 0
        esriSpatialRelIntersects = 1
        esriSpatialRelEnvelopeIntersects = 2
        esriSpatialRelIndexIntersects = 3
        esriSpatialRelTouches = 4
        esriSpatialRelOverlaps = 5
        esriSpatialRelCrosses = 6
        esriSpatialRelWithin = 7
        esriSpatialRelContains = 8
        esriSpatialRelRelation = 9
    End Enum
End Namespace
