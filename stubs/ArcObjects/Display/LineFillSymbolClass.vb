' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.LineFillSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class LineFillSymbolClass
        Inherits SymbolBase
        Implements ILineFillSymbol, IFillSymbol, ISymbol

        Public Property Angle As Double Implements ILineFillSymbol.Angle
        Public Property Separation As Double Implements ILineFillSymbol.Separation
        Public Property LineSymbol As ILineSymbol Implements ILineFillSymbol.LineSymbol
        Public Property Color As IColor Implements IFillSymbol.Color
        Public Property Outline As ILineSymbol Implements IFillSymbol.Outline
    End Class
End Namespace
