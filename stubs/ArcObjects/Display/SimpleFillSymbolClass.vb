' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleFillSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class SimpleFillSymbolClass
        Inherits SymbolBase
        Implements SimpleFillSymbol, ISimpleFillSymbol, IFillSymbol, ISymbol

        Public Property Style As esriSimpleFillStyle Implements ISimpleFillSymbol.Style
        Public Property Color As IColor Implements IFillSymbol.Color
        Public Property Outline As ILineSymbol Implements IFillSymbol.Outline
    End Class
End Namespace
