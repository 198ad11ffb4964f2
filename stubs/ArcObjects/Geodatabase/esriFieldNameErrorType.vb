' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriFieldNameErrorType.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriFieldNameErrorType
        esriNoFieldError = 0
        esriSQLReservedWord = 1
        esriDuplicatedFieldName = 2
        esriInvalidCharacter = 4
        esriInvalidFieldNameLength = 8
    End Enum
End Namespace
