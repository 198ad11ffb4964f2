' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFrameDraw.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("f99d7367-22eb-a886-05b4-f8003a77dd45"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFrameDraw
        Sub DrawBackground(Display As IDisplay, cancelTracker As ITrackCancel)
        Sub DrawDraftMode(Display As IDisplay, cancelTracker As ITrackCancel)
        Sub DrawForeground(Display As IDisplay, cancelTracker As ITrackCancel)
    End Interface
End Namespace
