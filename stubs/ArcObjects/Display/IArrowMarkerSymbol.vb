' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IArrowMarkerSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("9391b17a-0ba9-45b2-9d94-3c28779a4542"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IArrowMarkerSymbol
        Inherits IMarkerSymbol
    End Interface
End Namespace
