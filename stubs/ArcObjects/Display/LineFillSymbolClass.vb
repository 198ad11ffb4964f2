' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.LineFillSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class LineFillSymbolClass
        Implements ILineFillSymbol, IFillSymbol, ISymbol

        Public Property Angle As Double Implements ILineFillSymbol.Angle
        Public Property Separation As Double Implements ILineFillSymbol.Separation
        Public Property LineSymbol As ILineSymbol Implements ILineFillSymbol.LineSymbol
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
