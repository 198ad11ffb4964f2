' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILayerColorLock.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("84b35207-e648-6ca9-1e34-d3e73e7f37cd"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILayerColorLock
        Property LayerColorLock(Index As Integer) As Boolean
    End Interface
End Namespace
