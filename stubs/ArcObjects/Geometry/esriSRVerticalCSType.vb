' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.esriSRVerticalCSType.

Namespace ESRI.ArcGIS.Geometry
    Public Enum esriSRVerticalCSType
        esriSRVertCS_NAVD1988 = 5103
        esriSRVertCS_NGVD1929 = 5102
    End Enum
End Namespace
