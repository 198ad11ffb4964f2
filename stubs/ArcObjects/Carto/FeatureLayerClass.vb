' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.FeatureLayerClass.

Namespace ESRI.ArcGIS.Carto
    Public Class FeatureLayerClass
        Implements FeatureLayer, IFeatureLayer, IGeoFeatureLayer, ILayer

        Public Property FeatureClass As IFeatureClass Implements IFeatureLayer.FeatureClass
        Public Property Name As String Implements ILayer.Name
        Public Property Visible As Boolean Implements ILayer.Visible
        Public Property Cached As Boolean Implements ILayer.Cached
        Public Property Valid As Boolean Implements ILayer.Valid
        Public Sub Draw(DrawPhase As esriDrawPhase, Display As IDisplay, trackCancel As ITrackCancel) Implements ILayer.Draw
        End Sub
        Public Property Renderer As IFeatureRenderer Implements IGeoFeatureLayer.Renderer
    End Class
End Namespace
