' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Controls.ISnappingWindow.

Namespace ESRI.ArcGIS.Controls
    <ComImport, Guid("1432dbdb-2b13-d644-66fd-3ca0e314ac4b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISnappingWindow
        Sub RefreshContents()
    End Interface
End Namespace
