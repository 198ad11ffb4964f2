' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.GradientFillSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class GradientFillSymbolClass
        Implements GradientFillSymbol, IGradientFillSymbol, IFillSymbol, ISymbol

        Public Sub Draw(Geometry As IGeometry) Implements ISymbol.Draw
        End Sub
        Public Sub SetupDC(hDC As Integer, Transformation As ITransformation) Implements ISymbol.SetupDC
        End Sub
        Public Sub ResetDC() Implements ISymbol.ResetDC
        End Sub
    End Class
End Namespace
