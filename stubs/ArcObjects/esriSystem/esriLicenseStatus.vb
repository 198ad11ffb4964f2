' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.esriLicenseStatus.

Namespace ESRI.ArcGIS.esriSystem
    Public Enum esriLicenseStatus
        esriLicenseAvailable = 10
        esriLicenseNotLicensed = 20
        esriLicenseUnavailable = 30
        esriLicenseFailure = 40
        esriLicenseAlreadyInitialized = 50
        esriLicenseNotInitialized = 60
        esriLicenseCheckedOut = 70
        esriLicenseCheckedIn = 80
    End Enum
End Namespace
