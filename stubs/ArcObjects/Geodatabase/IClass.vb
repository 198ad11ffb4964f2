' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IClass.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("5e53ffd5-1793-ce97-6cae-e118215ac98d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IClass
        ReadOnly Property Fields As IFields
        Function FindField(Name As String) As Integer
        ReadOnly Property HasOID As Boolean
        ReadOnly Property OIDFieldName As String
        ReadOnly Property Indexes As IIndexes
        Sub AddField(Field As IField)
        Sub DeleteField(Field As IField)
        Sub AddIndex(Index As IIndex)
        Sub DeleteIndex(Index As IIndex)
    End Interface
End Namespace
