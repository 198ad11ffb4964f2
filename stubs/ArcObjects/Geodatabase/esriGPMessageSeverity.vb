' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriGPMessageSeverity.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriGPMessageSeverity
        esriGPMessageSeverityInformative = 0
        esriGPMessageSeverityWarning = 1
        esriGPMessageSeverityError = 2
    End Enum
End Namespace
