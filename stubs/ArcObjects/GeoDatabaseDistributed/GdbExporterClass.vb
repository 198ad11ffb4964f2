' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.GeoDatabaseDistributed.GdbExporterClass.

Namespace ESRI.ArcGIS.GeoDatabaseDistributed
    Public Class GdbExporterClass
        Implements IGdbXmlExport

        Public Sub ExportWorkspace(workspace As IWorkspace, outputXMLFile As String, binaryGeometry As Boolean, compressed As Boolean, retrieveMetadata As Boolean) Implements IGdbXmlExport.ExportWorkspace
        End Sub
    End Class
End Namespace
