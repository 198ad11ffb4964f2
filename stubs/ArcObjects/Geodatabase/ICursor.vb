' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ICursor.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("deeb2d25-6b64-f3da-8648-7b65a943a555"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICursor
        ReadOnly Property Fields As IFields
        Function FindField(Name As String) As Integer
        Function NextRow() As IRow
        Function InsertRow(buffer As IRowBuffer) As Object
        Sub UpdateRow(Row As IRow)
        Sub DeleteRow()
        Sub Flush()
    End Interface
End Namespace
