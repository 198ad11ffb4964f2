' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ITableHistogram.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("14834576-79e8-30bb-fa60-ab48bd6d5e74"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITableHistogram
        Property Table As ITable
        Property Field As String
        Property Sampling As IDataSampling
    End Interface
End Namespace
