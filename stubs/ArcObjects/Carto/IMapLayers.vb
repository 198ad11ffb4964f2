' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IMapLayers.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("c6ba3d9e-e717-eeb8-1f77-f78936bedac7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMapLayers
        Sub InsertLayer(Layer As ILayer, autoArrange As Boolean, pos As Integer)
        Sub InsertLayerInGroup(pGroupLayer As IGroupLayer, pLayer As ILayer, unlinked As Boolean, arrayIndex As Integer)
    End Interface
End Namespace
