' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IRandomColorRamp.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("2ba2298d-9442-484b-6e36-46b460b81f1e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRandomColorRamp
        Inherits IColorRamp
    End Interface
End Namespace
