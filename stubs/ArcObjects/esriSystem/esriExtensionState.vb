' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.esriExtensionState.

Namespace ESRI.ArcGIS.esriSystem
    Public Enum esriExtensionState
        esriESEnabled = 1
        esriESDisabled = 2
        esriESUnavailable = 4
    End Enum
End Namespace
