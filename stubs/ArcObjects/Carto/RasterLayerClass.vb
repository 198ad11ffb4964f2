' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.RasterLayerClass.

Namespace ESRI.ArcGIS.Carto
    Public Class RasterLayerClass
        Inherits LayerBase
        Implements IRasterLayer, ILayer

        Public Property Raster As IRaster Implements IRasterLayer.Raster
        ''' <summary>
        ''' Does nothing here; ArcObjects builds the layer from the dataset.
        ''' </summary>
        Public Sub CreateFromDataset(RasterDataset As IRasterDataset) Implements IRasterLayer.CreateFromDataset
        End Sub
    End Class
End Namespace
