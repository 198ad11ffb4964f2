' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.InMemoryWorkspaceFactory.

Namespace ESRI.ArcGIS.DataSourcesGDB
    <ComImport, Guid("6fb2daf7-89f1-f216-a630-2833d05c2256"), CoClass(GetType(InMemoryWorkspaceFactoryClass))>
    Public Interface InMemoryWorkspaceFactory
        Inherits IWorkspaceFactory
    End Interface
End Namespace
