' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IScreenDisplay.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("c7638977-140c-7a5d-af9e-3d0ffc7f16b6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IScreenDisplay
        Inherits IDisplay
        Property ActiveCache As Short
        ReadOnly Property WindowDC As Integer
        Sub Invalidate(rect As IEnvelope, [erase] As Boolean, cacheID As Short)
        Sub UpdateWindow()
    End Interface
End Namespace
