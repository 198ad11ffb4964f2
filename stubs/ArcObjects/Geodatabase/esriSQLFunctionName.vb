' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriSQLFunctionName.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriSQLFunctionName
        esriSQL_CHARLENGTH = 1
        esriSQL_SUBSTRING = 10
        esriSQL_UPPER = 17
        esriSQLArea = 100
        esriSQLFunctionNameIsNull = 101
    End Enum
End Namespace
