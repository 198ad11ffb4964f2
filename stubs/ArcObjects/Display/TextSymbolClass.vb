' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.TextSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class TextSymbolClass
        Implements TextSymbol, ITextSymbol, ISymbol

        Public Property Color As IColor Implements ITextSymbol.Color
        Public Property Font As stdole.IFontDisp Implements ITextSymbol.Font
        Public Property Size As Double Implements ITextSymbol.Size
        Public Property Text As String Implements ITextSymbol.Text
        Public Property Angle As Double Implements ITextSymbol.Angle
        Public Sub GetTextSize(hDC As Integer, Transformation As ITransformation, Text As String, <Out> ByRef xSize As Double, <Out> ByRef ySize As Double) Implements ITextSymbol.GetTextSize
        End Sub
        Public Property HorizontalAlignment As esriTextHorizontalAlignment Implements ITextSymbol.HorizontalAlignment
        Public Property VerticalAlignment As esriTextVerticalAlignment Implements ITextSymbol.VerticalAlignment
        Public Sub Draw(Geometry As IGeometry) Implements ISymbol.Draw
        End Sub
        Public Sub QueryBoundary(hDC As Integer, displayTransform As ITransformation, Geometry As IGeometry, boundary As IPolygon) Implements ISymbol.QueryBoundary
        End Sub
        Public Property ROP2 As esriRasterOpCode Implements ISymbol.ROP2
        Public Sub SetupDC(hDC As Integer, Transformation As ITransformation) Implements ISymbol.SetupDC
        End Sub
        Public Sub ResetDC() Implements ISymbol.ResetDC
        End Sub
    End Class
End Namespace
