' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ArrowMarkerSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class ArrowMarkerSymbolClass
        Inherits MarkerSymbolBase
        Implements ArrowMarkerSymbol, IArrowMarkerSymbol, IMarkerSymbol, ISymbol
    End Class
End Namespace
