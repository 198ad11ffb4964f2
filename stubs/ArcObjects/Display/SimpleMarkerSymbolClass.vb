' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleMarkerSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class SimpleMarkerSymbolClass
        Inherits SymbolBase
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
    End Class
End Namespace
