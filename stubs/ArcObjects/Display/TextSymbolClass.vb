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
        ''' <summary>
        ''' hDC and Transformation are ignored here; ArcObjects measures the text on the given
        ''' device context and transformation.
        ''' </summary>
        Public Sub GetTextSize(hDC As Integer, Transformation As ITransformation, Text As String, <Out> ByRef xSize As Double, <Out> ByRef ySize As Double) Implements ITextSymbol.GetTextSize
            ' the text's extent in points, measured with GDI+ in the symbol's font at the symbol's size (else the font's own)
            Dim standIn = TryCast(Me.Font, ESRI.ArcGIS.ADF.Connection.Local.Converter.StdFontStandIn)
            Dim font As System.Drawing.Font = If(standIn Is Nothing, New System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10), standIn.Font)
            Using measured As New System.Drawing.Font(font.FontFamily, CSng(If(Size > 0, Size, font.SizeInPoints)), font.Style, System.Drawing.GraphicsUnit.Point),
                  bitmap As New System.Drawing.Bitmap(1, 1), graphics As System.Drawing.Graphics = System.Drawing.Graphics.FromImage(bitmap)
                Dim extent As System.Drawing.SizeF = graphics.MeasureString(If(Text, String.Empty), measured)
                xSize = extent.Width * 72 / graphics.DpiX
                ySize = extent.Height * 72 / graphics.DpiY
            End Using
        End Sub
        Public Property HorizontalAlignment As esriTextHorizontalAlignment Implements ITextSymbol.HorizontalAlignment
        Public Property VerticalAlignment As esriTextVerticalAlignment Implements ITextSymbol.VerticalAlignment
        Public Property Direction As esriTextDirection Implements IFormattedTextSymbol.Direction
        Public Property Background As ITextBackground Implements IFormattedTextSymbol.Background
    End Class
End Namespace
