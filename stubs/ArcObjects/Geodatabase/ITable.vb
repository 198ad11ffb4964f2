' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ITable.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Row creation, lookup, cursors, counts, bulk update and delete, and selection declarations.
    ''' </summary>
    <ComImport, Guid("d8720139-3618-642c-83ed-7423fe647d94"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITable
        Inherits IClass
        Function CreateRow() As IRow
        Function CreateRowBuffer() As IRowBuffer
        Function GetRow(OID As Integer) As IRow
        Function GetRows(oids As Object, Recycling As Boolean) As ICursor
        Function Insert(useBuffering As Boolean) As ICursor
        Function Search(QueryFilter As IQueryFilter, Recycling As Boolean) As ICursor
        Function Update(QueryFilter As IQueryFilter, Recycling As Boolean) As ICursor
        Sub UpdateSearchedRows(QueryFilter As IQueryFilter, buffer As IRowBuffer)
        Function RowCount(QueryFilter As IQueryFilter) As Integer
        Sub DeleteSearchedRows(QueryFilter As IQueryFilter)
        Function [Select](QueryFilter As IQueryFilter, selType As esriSelectionType, selOption As esriSelectionOption, selectionContainer As IWorkspace) As ISelectionSet
    End Interface
End Namespace
