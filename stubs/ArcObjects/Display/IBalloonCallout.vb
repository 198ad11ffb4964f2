' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IBalloonCallout.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("178a44e9-4b7e-9409-0abe-40d33828c561"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IBalloonCallout
        Inherits ICallout
        Property Style As esriBalloonCalloutStyle
        Property Symbol As IFillSymbol
    End Interface
End Namespace
