' Plain stand-in for ESRI ArcObjects: the marker symbol members shared by the stand-in marker symbol classes.

Namespace ArcObjectsStandIn
    Public MustInherit Class MarkerSymbolBase
        Inherits SymbolBase
        Implements IMarkerSymbol

        Public Property Angle As Double Implements IMarkerSymbol.Angle
        Public Property Color As IColor Implements IMarkerSymbol.Color
        Public Property Size As Double Implements IMarkerSymbol.Size
        Public Property XOffset As Double Implements IMarkerSymbol.XOffset
        Public Property YOffset As Double Implements IMarkerSymbol.YOffset
    End Class
End Namespace
