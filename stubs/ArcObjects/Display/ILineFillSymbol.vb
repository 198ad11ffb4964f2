' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ILineFillSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("58afe739-d44a-d9e5-8cff-e31f697cfa40"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILineFillSymbol
        Inherits IFillSymbol
        Property Angle As Double
        Property Separation As Double
        Property LineSymbol As ILineSymbol
    End Interface
End Namespace
