' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.GeoDatabaseDistributed.IGdbXmlImport.

Namespace ESRI.ArcGIS.GeoDatabaseDistributed
    <ComImport, Guid("57d4528b-470f-8491-fad8-1cf4b9751038"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGdbXmlImport
        Function GenerateNameMapping(xmlFile As String, targetWorkspace As IWorkspace, <Out> ByRef EnumNameMapping As IEnumNameMapping) As Boolean
        Sub ImportWorkspace(xmlFile As String, EnumNameMapping As IEnumNameMapping, targetWorkspace As IWorkspace, schemaOnly As Boolean)
    End Interface
End Namespace
