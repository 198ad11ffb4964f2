' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.ScratchWorkspaceFactory.

Namespace ESRI.ArcGIS.DataSourcesGDB
    <ComImport, Guid("5f5ad2ac-f952-0436-b050-32b2c53391ce"), CoClass(GetType(ScratchWorkspaceFactoryClass))>
    Public Interface ScratchWorkspaceFactory
        Inherits IScratchWorkspaceFactory2
    End Interface
End Namespace
