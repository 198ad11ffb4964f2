' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.BiUniqueValueRendererClass.

Namespace ESRI.ArcGIS.Carto
    Public Class BiUniqueValueRendererClass
        Inherits FeatureRendererBase
        Implements IBivariateRenderer, IFeatureRenderer, ILegendInfo

        ''' <summary>
        ''' Does nothing in this stub, whereas the ArcObjects method creates the renderer's legend.
        ''' </summary>
        Public Sub CreateLegend() Implements IBivariateRenderer.CreateLegend
        End Sub
        Public Property MainRenderer As IFeatureRenderer Implements IBivariateRenderer.MainRenderer
        Public Property VariationRenderer As IFeatureRenderer Implements IBivariateRenderer.VariationRenderer
    End Class
End Namespace
