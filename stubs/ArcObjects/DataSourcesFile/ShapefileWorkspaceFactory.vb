' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactory.

Namespace ESRI.ArcGIS.DataSourcesFile
    <ComImport, Guid("9a52ea25-aa11-17fe-b184-0935b48ef575"), CoClass(GetType(ShapefileWorkspaceFactoryClass))>
    Public Interface ShapefileWorkspaceFactory
        Inherits IWorkspaceFactory
    End Interface
End Namespace
