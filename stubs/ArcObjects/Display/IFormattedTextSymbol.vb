' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IFormattedTextSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("fd46b393-aba8-4f19-8819-c944f8b9a42e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFormattedTextSymbol
        Inherits ITextSymbol
        Property Direction As esriTextDirection
        Property Background As ITextBackground
    End Interface
End Namespace
