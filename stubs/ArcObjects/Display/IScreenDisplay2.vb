' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IScreenDisplay2.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("065df5fe-3132-062d-93e6-cbe2c0c28fb0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IScreenDisplay2
        Inherits IScreenDisplay
        Sub DrawRectangle(rectangle As IEnvelope)
        Sub Validate(cacheID As Short)
    End Interface
End Namespace
