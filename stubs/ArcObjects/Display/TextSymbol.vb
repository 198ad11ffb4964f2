' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.TextSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("0935b211-0beb-11b4-6e16-9be0b1baad5c"), CoClass(GetType(TextSymbolClass))>
    Public Interface TextSymbol
        Inherits ITextSymbol
    End Interface
End Namespace
