' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IFillSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("294e71e3-2acb-4890-eceb-884252752b3f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFillSymbol
        Property Color As IColor
        Property Outline As ILineSymbol
    End Interface
End Namespace
