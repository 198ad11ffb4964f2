' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ICartographicLineSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("0a74fddf-43f1-32bc-30d6-df3294060a86"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICartographicLineSymbol
        Inherits ILineSymbol
        Property Cap As esriLineCapStyle
        Property Join As esriLineJoinStyle
    End Interface
End Namespace
