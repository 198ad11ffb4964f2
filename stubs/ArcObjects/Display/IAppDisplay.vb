' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IAppDisplay.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("306f6f21-4d1a-d446-93a5-1c911c128476"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IAppDisplay
        Inherits IScreenDisplay
        ReadOnly Property FocusScreen As IScreenDisplay
    End Interface
End Namespace
