' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IRgbColor.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("d52cc7a1-7c40-4350-7505-aa459b80c863"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRgbColor
        Inherits IColor
        Property Red As Integer
        Property Green As Integer
        Property Blue As Integer
    End Interface
End Namespace
