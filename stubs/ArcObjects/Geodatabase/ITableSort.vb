' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ITableSort.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("53f9f8ea-2486-43eb-f2a6-5931f7214f30"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITableSort
    End Interface
End Namespace
