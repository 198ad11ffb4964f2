' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ILineSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("caad1609-2673-3417-c121-4412980d00c2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILineSymbol
        Property Color As IColor
        Property Width As Double
    End Interface
End Namespace
