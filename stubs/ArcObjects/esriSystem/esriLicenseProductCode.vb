' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.esriLicenseProductCode.

Namespace ESRI.ArcGIS.esriSystem
    Public Enum esriLicenseProductCode
        esriLicenseProductCodeEngine = 10
        esriLicenseProductCodeEngineGeoDB = 20
        esriLicenseProductCodeArcServer = 30
        esriLicenseProductCodeBasic = 40
        esriLicenseProductCodeStandard = 50
        esriLicenseProductCodeAdvanced = 60
    End Enum
End Namespace
