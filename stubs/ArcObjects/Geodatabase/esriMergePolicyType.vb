' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriMergePolicyType.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriMergePolicyType
        esriMPTSumValues = 1
        esriMPTAreaWeighted = 2
        esriMPTDefaultValue = 3
    End Enum
End Namespace
