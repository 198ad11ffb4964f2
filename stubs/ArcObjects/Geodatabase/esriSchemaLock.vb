' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriSchemaLock.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriSchemaLock
        esriSharedSchemaLock = 1
        esriExclusiveSchemaLock = 2
    End Enum
End Namespace
