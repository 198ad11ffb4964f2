' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IMapLevel.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("a69d3f9f-3199-24df-d46d-0d37a37f4c41"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMapLevel
        Property MapLevel As Integer
    End Interface
End Namespace
