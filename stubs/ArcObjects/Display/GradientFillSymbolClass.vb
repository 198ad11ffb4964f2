' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.GradientFillSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class GradientFillSymbolClass
        Implements GradientFillSymbol, IGradientFillSymbol, IFillSymbol, ISymbol

        Public Property ColorRamp As IColorRamp Implements IGradientFillSymbol.ColorRamp
        Public Property GradientAngle As Double Implements IGradientFillSymbol.GradientAngle
        Public Property GradientPercentage As Double Implements IGradientFillSymbol.GradientPercentage
        Public Property IntervalCount As Integer Implements IGradientFillSymbol.IntervalCount
        Public Property Style As esriGradientFillStyle Implements IGradientFillSymbol.Style
        Public Property Color As IColor Implements IFillSymbol.Color
        Public Property Outline As ILineSymbol Implements IFillSymbol.Outline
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
