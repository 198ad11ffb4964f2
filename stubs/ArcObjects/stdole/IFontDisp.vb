' Plain stand-in for ESRI ArcObjects: stdole.IFontDisp.

Namespace stdole
    <ComImport, Guid("ea6c1b61-9df6-8b8f-df2a-ccdeb375541e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFontDisp
    End Interface
End Namespace
