' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IDisplayFeedback.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("baefe753-5ca6-e6b8-3c65-6d8ca5f6e997"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDisplayFeedback
        Property Display As IScreenDisplay
        Property Symbol As ISymbol
        Sub MoveTo(Point As IPoint)
        Sub Refresh(hDC As Integer)
    End Interface
End Namespace
