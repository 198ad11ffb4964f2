' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.GeoDatabaseDistributed.GdbExporterClass.

Namespace ESRI.ArcGIS.GeoDatabaseDistributed
    ''' <summary>Exports a workspace's schema (domains, feature datasets, tables and feature classes, no rows) to an XML document.</summary>
    Public Class GdbExporterClass
        Implements IGdbXmlExport

        Public Sub ExportWorkspace(workspace As IWorkspace, outputXMLFile As String, binaryGeometry As Boolean, compressed As Boolean, retrieveMetadata As Boolean) Implements IGdbXmlExport.ExportWorkspace
            GdbXml.ExportSchema(DirectCast(workspace, GdbWorkspace), outputXMLFile)
        End Sub
    End Class
End Namespace
