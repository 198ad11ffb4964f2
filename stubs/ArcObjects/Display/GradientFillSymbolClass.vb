' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.GradientFillSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class GradientFillSymbolClass
        Inherits SymbolBase
        Implements GradientFillSymbol, IGradientFillSymbol, IFillSymbol, ISymbol

        Public Property ColorRamp As IColorRamp Implements IGradientFillSymbol.ColorRamp
        Public Property GradientAngle As Double Implements IGradientFillSymbol.GradientAngle
        Public Property GradientPercentage As Double Implements IGradientFillSymbol.GradientPercentage
        Public Property IntervalCount As Integer Implements IGradientFillSymbol.IntervalCount
        Public Property Style As esriGradientFillStyle Implements IGradientFillSymbol.Style
        Public Property Color As IColor Implements IFillSymbol.Color
        Public Property Outline As ILineSymbol Implements IFillSymbol.Outline
    End Class
End Namespace
