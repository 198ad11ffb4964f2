' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ICallout.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("74553157-d093-48ad-22f8-6a6e560f3db0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICallout
        Inherits ITextBackground
    End Interface
End Namespace
