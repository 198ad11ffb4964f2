' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ArrowMarkerSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("4f0003dd-5735-11a8-3829-aaf5cd27f83f"), CoClass(GetType(ArrowMarkerSymbolClass))>
    Public Interface ArrowMarkerSymbol
        Inherits IArrowMarkerSymbol
    End Interface
End Namespace
