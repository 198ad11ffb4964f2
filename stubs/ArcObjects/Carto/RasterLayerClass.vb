' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.RasterLayerClass.

Namespace ESRI.ArcGIS.Carto
    Public Class RasterLayerClass
        Implements IRasterLayer, ILayer

        Public Property Raster As IRaster Implements IRasterLayer.Raster
        Public Sub CreateFromDataset(RasterDataset As IRasterDataset) Implements IRasterLayer.CreateFromDataset
        End Sub
        Public Property Name As String Implements ILayer.Name
        Public Property MaximumScale As Double Implements ILayer.MaximumScale
        Public Property MinimumScale As Double Implements ILayer.MinimumScale
        Public Property Visible As Boolean Implements ILayer.Visible
        Public Property Cached As Boolean Implements ILayer.Cached
        Public Property Valid As Boolean Implements ILayer.Valid
        Public Sub Draw(DrawPhase As esriDrawPhase, Display As IDisplay, trackCancel As ITrackCancel) Implements ILayer.Draw
        End Sub
    End Class
End Namespace
