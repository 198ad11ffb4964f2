' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IRasterLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("78a3fade-a83d-6f87-101e-14f03ed35487"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRasterLayer
        Inherits ILayer
        ReadOnly Property Raster As IRaster
        Sub CreateFromDataset(RasterDataset As IRasterDataset)
    End Interface
End Namespace
