' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IDataLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("5cc59406-7451-7e36-d4d3-68e7afa7d7e6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDataLayer
    End Interface
End Namespace
