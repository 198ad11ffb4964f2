' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.FileGDBScratchWorkspaceFactory.

Namespace ESRI.ArcGIS.DataSourcesGDB
    <ComImport, Guid("f6708d5d-3c6e-fe37-59b3-50731763b312"), CoClass(GetType(FileGDBScratchWorkspaceFactoryClass))>
    Public Interface FileGDBScratchWorkspaceFactory
        Inherits IScratchWorkspaceFactory2
    End Interface
End Namespace
