' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.GeoDatabaseDistributed.GdbImporterClass.

Namespace ESRI.ArcGIS.GeoDatabaseDistributed
    ''' <summary>Imports an XML workspace document (as GdbExporter writes it) into a workspace.</summary>
    Public Class GdbImporterClass
        Implements IGdbXmlImport

        ''' <summary>Maps each dataset of the document to a free name in the target; true when a name had to change.</summary>
        Public Function GenerateNameMapping(xmlFile As String, targetWorkspace As IWorkspace, <Out> ByRef EnumNameMapping As IEnumNameMapping) As Boolean Implements IGdbXmlImport.GenerateNameMapping
            Dim mapping As New GdbNameMapping()
            Dim conflicts = mapping.MapNames(If(GdbXml.DocumentNames(xmlFile), New List(Of String)), DirectCast(targetWorkspace, GdbWorkspace))
            EnumNameMapping = mapping
            Return conflicts
        End Function

        Public Sub ImportWorkspace(xmlFile As String, EnumNameMapping As IEnumNameMapping, targetWorkspace As IWorkspace, schemaOnly As Boolean) Implements IGdbXmlImport.ImportWorkspace
            Dim mapping = TryCast(EnumNameMapping, GdbNameMapping)
            GdbXml.ImportDocument(xmlFile, DirectCast(targetWorkspace, GdbWorkspace), schemaOnly, If(mapping Is Nothing, Nothing, New Func(Of String, String)(AddressOf mapping.TargetName)))
            ' the imported datasets are on disk when the import returns (a template made this way is copied as files next)
            DirectCast(targetWorkspace, GdbWorkspace).SaveNow()
        End Sub
    End Class
End Namespace
