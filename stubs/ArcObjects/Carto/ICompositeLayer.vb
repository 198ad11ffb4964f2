' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ICompositeLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("f06db067-8f89-afbe-8f33-48ec24012586"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICompositeLayer
        ReadOnly Property Count As Integer
        ReadOnly Property Layer(Index As Integer) As ILayer
    End Interface
End Namespace
