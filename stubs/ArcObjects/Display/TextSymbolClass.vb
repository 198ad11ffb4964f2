' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.TextSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class TextSymbolClass
        Implements TextSymbol, ITextSymbol, ISymbol

        Public Sub Draw(Geometry As IGeometry) Implements ISymbol.Draw
        End Sub
        Public Sub SetupDC(hDC As Integer, Transformation As ITransformation) Implements ISymbol.SetupDC
        End Sub
        Public Sub ResetDC() Implements ISymbol.ResetDC
        End Sub
    End Class
End Namespace
