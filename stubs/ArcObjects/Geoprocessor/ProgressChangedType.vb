' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.ProgressChangedType.

Namespace ESRI.ArcGIS.Geoprocessor
    Public Enum ProgressChangedType
        Show = 0
        Hide = 1
        Message = 2
        Position = 3
    End Enum
End Namespace
