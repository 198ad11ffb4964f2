' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.TextElementClass.

Namespace ESRI.ArcGIS.Carto
    Public Class TextElementClass
        Inherits ElementBase
        Implements TextElement, ITextElement, IElement

        Public Property Symbol As ITextSymbol Implements ITextElement.Symbol
        Public Property Text As String Implements ITextElement.Text
    End Class
End Namespace
