' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IGradientFillSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("ca39842d-438d-f6fd-8667-d63c96e0555f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGradientFillSymbol
        Inherits IFillSymbol
    End Interface
End Namespace
