' Plain stand-in for ESRI ArcObjects: the symbol members shared by the stand-in symbol classes.

Namespace ArcObjectsStandIn
    Public MustInherit Class SymbolBase
        Implements ISymbol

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
