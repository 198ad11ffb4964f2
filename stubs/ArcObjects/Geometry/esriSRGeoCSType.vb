' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.esriSRGeoCSType.

Namespace ESRI.ArcGIS.Geometry
    Public Enum esriSRGeoCSType
        esriSRGeoCS_WGS1984 = 4326
    End Enum
End Namespace
