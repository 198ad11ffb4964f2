' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.SimpleRendererClass.

Namespace ESRI.ArcGIS.Carto
    Public Class SimpleRendererClass
        Inherits FeatureRendererBase
        Implements SimpleRenderer, ISimpleRenderer, IFeatureRenderer, ILegendInfo

        Public Property Symbol As ISymbol Implements ISimpleRenderer.Symbol
        Public Property Label As String Implements ISimpleRenderer.Label
    End Class
End Namespace
