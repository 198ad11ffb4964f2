' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.CartographicLineSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("4626482c-80fd-8a9b-9d7f-83b9ccb2b69f"), CoClass(GetType(CartographicLineSymbolClass))>
    Public Interface CartographicLineSymbol
        Inherits ICartographicLineSymbol
    End Interface
End Namespace
