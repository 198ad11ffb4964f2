' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.esriMessageSeverity.

Namespace ESRI.ArcGIS.Geoprocessing
    Public Enum esriMessageSeverity
        esriMessageSeverityInformative = 0
        esriMessageSeverityWarning = 1
        esriMessageSeverityError = 2
    End Enum
End Namespace
