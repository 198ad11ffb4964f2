' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleMarkerSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class SimpleMarkerSymbolClass
        Inherits MarkerSymbolBase
        Implements SimpleMarkerSymbol, ISimpleMarkerSymbol, IMarkerSymbol, ISymbol

        Public Property Style As esriSimpleMarkerStyle Implements ISimpleMarkerSymbol.Style
        Public Property Outline As Boolean Implements ISimpleMarkerSymbol.Outline
        Public Property OutlineColor As IColor Implements ISimpleMarkerSymbol.OutlineColor
        Public Property OutlineSize As Double Implements ISimpleMarkerSymbol.OutlineSize
    End Class
End Namespace
