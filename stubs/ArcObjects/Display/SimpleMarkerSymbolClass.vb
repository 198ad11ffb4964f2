' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleMarkerSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class SimpleMarkerSymbolClass
        Implements SimpleMarkerSymbol, ISimpleMarkerSymbol, IMarkerSymbol, ISymbol

        Public Property Style As esriSimpleMarkerStyle Implements ISimpleMarkerSymbol.Style
        Public Property Outline As Boolean Implements ISimpleMarkerSymbol.Outline
        Public Property OutlineColor As IColor Implements ISimpleMarkerSymbol.OutlineColor
        Public Property OutlineSize As Double Implements ISimpleMarkerSymbol.OutlineSize
        Public Property Angle As Double Implements IMarkerSymbol.Angle
        Public Property Color As IColor Implements IMarkerSymbol.Color
        Public Property Size As Double Implements IMarkerSymbol.Size
        Public Property XOffset As Double Implements IMarkerSymbol.XOffset
        Public Property YOffset As Double Implements IMarkerSymbol.YOffset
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
