' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.TextSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class TextSymbolClass
        Inherits SymbolBase
        Implements TextSymbol, ITextSymbol, ISymbol, IFormattedTextSymbol

        Public Property Color As IColor Implements ITextSymbol.Color
        Public Property Font As stdole.IFontDisp Implements ITextSymbol.Font
        Public Property Size As Double Implements ITextSymbol.Size
        Public Property Text As String Implements ITextSymbol.Text
        Public Property Angle As Double Implements ITextSymbol.Angle
        Public Sub GetTextSize(hDC As Integer, Transformation As ITransformation, Text As String, <Out> ByRef xSize As Double, <Out> ByRef ySize As Double) Implements ITextSymbol.GetTextSize
        End Sub
        Public Property HorizontalAlignment As esriTextHorizontalAlignment Implements ITextSymbol.HorizontalAlignment
        Public Property VerticalAlignment As esriTextVerticalAlignment Implements ITextSymbol.VerticalAlignment
        Public Property Direction As esriTextDirection Implements IFormattedTextSymbol.Direction
        Public Property Background As ITextBackground Implements IFormattedTextSymbol.Background
    End Class
End Namespace
