' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ITemplate.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("f39da588-34e4-69d0-2e08-6882c76b51c8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITemplate
        Property Interval As Double
        Sub AddPatternElement(mark As Double, gap As Double)
    End Interface
End Namespace
