' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.SimpleRendererClass.

Namespace ESRI.ArcGIS.Carto
    Public Class SimpleRendererClass
        Inherits FeatureRendererBase
        Implements SimpleRenderer, ISimpleRenderer, IFeatureRenderer, ILegendInfo

        Public Property Symbol As ISymbol Implements ISimpleRenderer.Symbol
        Public Property Label As String Implements ISimpleRenderer.Label

        ''' <summary>Every feature gets the renderer's one symbol.</summary>
        Public Overrides ReadOnly Property SymbolByFeature(Feature As IFeature) As ISymbol
            Get
                Return Symbol
            End Get
        End Property
    End Class
End Namespace
