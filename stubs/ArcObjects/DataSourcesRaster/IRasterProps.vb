' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesRaster.IRasterProps.

Namespace ESRI.ArcGIS.DataSourcesRaster
    <ComImport, Guid("f8549fb9-4191-f7ae-1943-6fd0e56001d9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRasterProps
        Function MeanCellSize() As IPnt
        Property Height As Integer
        Property Width As Integer
    End Interface
End Namespace
