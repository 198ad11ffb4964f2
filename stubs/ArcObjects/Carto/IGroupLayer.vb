' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IGroupLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("35d7848e-43d4-d4bb-dca0-469ce02e9a5c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGroupLayer
        Inherits ILayer
        Sub Add(Layer As ILayer)
        Sub Clear()
        Sub Delete(Layer As ILayer)
        Property Expanded As Boolean
    End Interface
End Namespace
