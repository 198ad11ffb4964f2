' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IEnumColors.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("c46f0cb4-87c2-c541-af01-e5b6a52dfd82"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumColors
        Function [Next]() As IColor
        Sub Reset()
    End Interface
End Namespace
