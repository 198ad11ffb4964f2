' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleLineSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class SimpleLineSymbolClass
        Inherits SymbolBase
        Implements SimpleLineSymbol, ISimpleLineSymbol, ILineSymbol, ISymbol

        Public Property Style As esriSimpleLineStyle Implements ISimpleLineSymbol.Style
        Public Property Color As IColor Implements ILineSymbol.Color
        Public Property Width As Double Implements ILineSymbol.Width
    End Class
End Namespace
