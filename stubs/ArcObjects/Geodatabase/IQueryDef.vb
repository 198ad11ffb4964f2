' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IQueryDef.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Lacks ArcObjects' Evaluate2 method.
    ''' </summary>
    <ComImport, Guid("772fd2d3-a4e6-6244-6c14-71ba41d78bb8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IQueryDef
        Property Tables As String
        Property SubFields As String
        Property WhereClause As String
        Function Evaluate() As ICursor
    End Interface
End Namespace
