' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IClassSchemaEdit.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("b4931f27-2152-1e7a-96ca-a7bc1751c6cf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IClassSchemaEdit
        Sub AlterDomain(FieldName As String, Domain As IDomain)
        Sub RegisterAsObjectClass(OIDFieldName As String, ConfigKeyword As String)
    End Interface
End Namespace
