' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleFillSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class SimpleFillSymbolClass
        Implements SimpleFillSymbol, ISimpleFillSymbol, IFillSymbol, ISymbol

        Public Sub Draw(Geometry As IGeometry) Implements ISymbol.Draw
        End Sub
        Public Sub SetupDC(hDC As Integer, Transformation As ITransformation) Implements ISymbol.SetupDC
        End Sub
        Public Sub ResetDC() Implements ISymbol.ResetDC
        End Sub
    End Class
End Namespace
