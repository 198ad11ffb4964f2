' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ITextSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("97f7379b-b827-eff9-f27e-4b29ff2fca1e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITextSymbol
        Property Color As IColor
        Property Font As stdole.IFontDisp
        Property Size As Double
        Property Text As String
        Property Angle As Double
        Sub GetTextSize(hDC As Integer, Transformation As ITransformation, Text As String, <Out> ByRef xSize As Double, <Out> ByRef ySize As Double)
        Property HorizontalAlignment As esriTextHorizontalAlignment
        Property VerticalAlignment As esriTextVerticalAlignment
    End Interface
End Namespace
