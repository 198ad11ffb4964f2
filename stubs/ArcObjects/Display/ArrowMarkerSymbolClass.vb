' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ArrowMarkerSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class ArrowMarkerSymbolClass
        Inherits SymbolBase
        Implements ArrowMarkerSymbol, IArrowMarkerSymbol, IMarkerSymbol, ISymbol

        Public Property Angle As Double Implements IMarkerSymbol.Angle
        Public Property Color As IColor Implements IMarkerSymbol.Color
        Public Property Size As Double Implements IMarkerSymbol.Size
        Public Property XOffset As Double Implements IMarkerSymbol.XOffset
        Public Property YOffset As Double Implements IMarkerSymbol.YOffset
    End Class
End Namespace
