' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriFieldType.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriFieldType
        esriFieldTypeSmallInteger = 0
        esriFieldTypeInteger = 1
        esriFieldTypeSingle = 2
        esriFieldTypeDouble = 3
        esriFieldTypeString = 4
        esriFieldTypeDate = 5
        esriFieldTypeOID = 6
        esriFieldTypeGeometry = 7
        esriFieldTypeBlob = 8
        esriFieldTypeRaster = 9
        esriFieldTypeGUID = 10
        esriFieldTypeGlobalID = 11
        esriFieldTypeXML = 12
        esriFieldTypeText = 4
    End Enum
End Namespace
