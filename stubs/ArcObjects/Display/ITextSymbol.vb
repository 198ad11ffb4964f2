' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ITextSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("97f7379b-b827-eff9-f27e-4b29ff2fca1e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITextSymbol
    End Interface
End Namespace
