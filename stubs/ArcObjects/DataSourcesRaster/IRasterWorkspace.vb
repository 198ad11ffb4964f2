' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesRaster.IRasterWorkspace.

Namespace ESRI.ArcGIS.DataSourcesRaster
    <ComImport, Guid("6010a335-6564-bc2f-2fe0-1490970a82cf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRasterWorkspace
        Function OpenRasterDataset(Name As String) As IRasterDataset
    End Interface
End Namespace
