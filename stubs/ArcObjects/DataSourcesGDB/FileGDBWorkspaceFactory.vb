' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.FileGDBWorkspaceFactory.

Namespace ESRI.ArcGIS.DataSourcesGDB
    <ComImport, Guid("fdfd88bd-4570-fd17-c6ca-2540466ba274"), CoClass(GetType(FileGDBWorkspaceFactoryClass))>
    Public Interface FileGDBWorkspaceFactory
        Inherits IWorkspaceFactory
    End Interface
End Namespace
