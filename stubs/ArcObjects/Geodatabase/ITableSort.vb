' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ITableSort.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("53f9f8ea-2486-43eb-f2a6-5931f7214f30"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITableSort
        ''' <summary>
        ''' Lacks ArcObjects' CaseSensitive, SelectionSet and IDs members.
        ''' </summary>
        Property Table As ITable
        Property Fields As String
        Property QueryFilter As IQueryFilter
        Property Ascending(Name As String) As Boolean
        Property Compare As ITableSortCallBack
        ReadOnly Property Rows As ICursor
        Sub Sort(trackCancel As ITrackCancel)
    End Interface
End Namespace
