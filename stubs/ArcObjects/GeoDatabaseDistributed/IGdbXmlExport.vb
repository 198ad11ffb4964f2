' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.GeoDatabaseDistributed.IGdbXmlExport.

Namespace ESRI.ArcGIS.GeoDatabaseDistributed
    ''' <summary>
    ''' Lacks ExportDatasets, which ArcObjects declares.
    ''' </summary>
    <ComImport, Guid("00a6f4d6-fbf4-8fd9-596d-7151c963dedc"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGdbXmlExport
        Sub ExportWorkspace(workspace As IWorkspace, outputXMLFile As String, binaryGeometry As Boolean, compressed As Boolean, retrieveMetadata As Boolean)
    End Interface
End Namespace
