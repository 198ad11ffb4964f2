' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFields.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Lacks ArcObjects' FindFieldByAliasName method.
    ''' </summary>
    <ComImport, Guid("85507805-ea0e-d647-2a3e-558114cb4548"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFields
        ReadOnly Property FieldCount As Integer
        ReadOnly Property Field(Index As Integer) As IField
        Function FindField(Name As String) As Integer
    End Interface
End Namespace
