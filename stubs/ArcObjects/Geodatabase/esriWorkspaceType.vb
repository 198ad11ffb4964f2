' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.esriWorkspaceType.

Namespace ESRI.ArcGIS.Geodatabase
    Public Enum esriWorkspaceType
        esriFileSystemWorkspace = 0
        esriLocalDatabaseWorkspace = 1
        esriRemoteDatabaseWorkspace = 2
    End Enum
End Namespace
