' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IActiveView.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("20186395-c864-9568-f0e4-61fb4ede150d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IActiveView
        Property Extent As IEnvelope
        Property FocusMap As IMap
        ReadOnly Property ScreenDisplay As IScreenDisplay
        ReadOnly Property GraphicsContainer As IGraphicsContainer
        Property ExportFrame As tagRECT
        Sub ContentsChanged()
        Sub Refresh()
        Sub PartialRefresh(phase As esriViewDrawPhase, Data As Object, envelope As IEnvelope)
        Sub Output(hDC As Integer, Dpi As Integer, ByRef pixelBounds As tagRECT, visibleBounds As IEnvelope, trackCancel As ITrackCancel)
    End Interface
End Namespace
