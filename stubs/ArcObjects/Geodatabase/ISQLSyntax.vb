' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ISQLSyntax.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' SQL syntax helpers that lack ArcObjects' ParseTableName and QualifyTableName.
    ''' </summary>
    <ComImport, Guid("9fe9322a-465c-6a59-9969-2548e60b4156"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISQLSyntax
        Function GetSpecialCharacter(sqlSC As esriSQLSpecialCharacters) As String
        Sub ParseColumnName(FullName As String, <Out> ByRef dbName As String, <Out> ByRef ownerName As String, <Out> ByRef TableName As String, <Out> ByRef columnName As String)
        Function QualifyColumnName(TableName As String, columnName As String) As String
        Function GetFunctionName(sqlFunc As esriSQLFunctionName) As String
    End Interface
End Namespace
