' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesRaster.RasterWorkspaceFactory.

Namespace ESRI.ArcGIS.DataSourcesRaster
    <ComImport, Guid("d82abef6-4b88-4f4c-2929-e2471c30d4ce"), CoClass(GetType(RasterWorkspaceFactoryClass))>
    Public Interface RasterWorkspaceFactory
        Inherits IWorkspaceFactory
    End Interface
End Namespace
