' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IDatasetName.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("38db018f-8206-b11d-53fc-092bc838ebe7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDatasetName
        Property Name As String
        ReadOnly Property Type As esriDatasetType
        Property WorkspaceName As IWorkspaceName
    End Interface
End Namespace
