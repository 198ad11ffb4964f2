' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IColor.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("3de3e91c-970a-4d81-3bf7-391765277d33"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IColor
        Property RGB As Integer
        Property Transparency As Byte
    End Interface
End Namespace
