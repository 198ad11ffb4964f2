' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.CartographicLineSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class CartographicLineSymbolClass
        Implements CartographicLineSymbol, ICartographicLineSymbol, ILineSymbol, ISymbol, ILineProperties

        Public Sub Draw(Geometry As IGeometry) Implements ISymbol.Draw
        End Sub
        Public Sub SetupDC(hDC As Integer, Transformation As ITransformation) Implements ISymbol.SetupDC
        End Sub
        Public Sub ResetDC() Implements ISymbol.ResetDC
        End Sub
        Public Property LineDecoration As ILineDecoration Implements ILineProperties.LineDecoration
        Public Property Template As ITemplate Implements ILineProperties.Template
    End Class
End Namespace
