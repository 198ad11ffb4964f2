' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriSplitPolicyType.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriSplitPolicyType
        esriSPTGeometryRatio = 1
        esriSPTDuplicate = 2
        esriSPTDefaultValue = 3
    End Enum
End Namespace
