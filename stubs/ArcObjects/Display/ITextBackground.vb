' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ITextBackground.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("0b0dd770-c612-bdf6-6b73-d7d3d5e8a633"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITextBackground
    End Interface
End Namespace
