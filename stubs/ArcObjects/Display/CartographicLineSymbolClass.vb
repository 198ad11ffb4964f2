' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.CartographicLineSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class CartographicLineSymbolClass
        Inherits SymbolBase
        Implements CartographicLineSymbol, ICartographicLineSymbol, ILineSymbol, ISymbol, ILineProperties

        Public Property Cap As esriLineCapStyle Implements ICartographicLineSymbol.Cap
        Public Property Join As esriLineJoinStyle Implements ICartographicLineSymbol.Join
        Public Property Color As IColor Implements ILineSymbol.Color
        Public Property Width As Double Implements ILineSymbol.Width
        Public Property LineDecoration As ILineDecoration Implements ILineProperties.LineDecoration
        Public Property Template As ITemplate Implements ILineProperties.Template
    End Class
End Namespace
