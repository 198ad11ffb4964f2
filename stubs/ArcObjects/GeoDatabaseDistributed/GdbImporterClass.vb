' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.GeoDatabaseDistributed.GdbImporterClass.

Namespace ESRI.ArcGIS.GeoDatabaseDistributed
    Public Class GdbImporterClass
        Implements IGdbXmlImport

        Public Function GenerateNameMapping(xmlFile As String, targetWorkspace As IWorkspace, <Out> ByRef EnumNameMapping As IEnumNameMapping) As Boolean Implements IGdbXmlImport.GenerateNameMapping
            Return Nothing
        End Function
        Public Sub ImportWorkspace(xmlFile As String, EnumNameMapping As IEnumNameMapping, targetWorkspace As IWorkspace, schemaOnly As Boolean) Implements IGdbXmlImport.ImportWorkspace
        End Sub
    End Class
End Namespace
