' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ISimpleFillSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("9d98d245-2caf-b675-6482-6003d155aa45"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISimpleFillSymbol
        Inherits IFillSymbol
        Property Style As esriSimpleFillStyle
    End Interface
End Namespace
