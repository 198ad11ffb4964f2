' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.esriSnapToleranceUnits.

Namespace ESRI.ArcGIS.Geometry
    Public Enum esriSnapToleranceUnits
        esriSnapTolerancePixels = 0
        esriSnapToleranceMapUnits = 1
    End Enum
End Namespace
