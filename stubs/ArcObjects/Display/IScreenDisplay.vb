' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IScreenDisplay.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("c7638977-140c-7a5d-af9e-3d0ffc7f16b6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IScreenDisplay
        Inherits IDisplay
    End Interface
End Namespace
