' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IQueryFilter.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Lacks ArcObjects' OutputSpatialReference property.
    ''' </summary>
    <ComImport, Guid("7e8547a4-bf59-4b0d-2917-0322d32c58fb"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IQueryFilter
        Property WhereClause As String
        Property SubFields As String
        Sub AddField(subField As String)
    End Interface
End Namespace
