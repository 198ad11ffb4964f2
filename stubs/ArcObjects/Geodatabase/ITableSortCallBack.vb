' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ITableSortCallBack.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("abe493b7-b9f7-6776-b8d1-ccbbb3404b09"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITableSortCallBack
        Function Compare(value1 As Object, value2 As Object, FieldIndex As Integer, fieldSortIndex As Integer) As Integer
    End Interface
End Namespace
