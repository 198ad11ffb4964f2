' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ISimpleLineSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("8d5bb157-ad8d-29a1-77cb-dc8a3624562b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISimpleLineSymbol
        Inherits ILineSymbol
        Property Style As esriSimpleLineStyle
    End Interface
End Namespace
