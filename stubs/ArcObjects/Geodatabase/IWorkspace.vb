' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IWorkspace.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("f6c06369-62be-4952-0fb0-044dfb847cd2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IWorkspace
        ''' <summary>
        ''' Lacks ArcObjects' ExecuteSQL, Exists and ConnectionProperties members.
        ''' </summary>
        ReadOnly Property DatasetNames(DatasetType As esriDatasetType) As IEnumDatasetName
        ReadOnly Property Datasets(DatasetType As esriDatasetType) As IEnumDataset
        ReadOnly Property PathName As String
        ReadOnly Property Type As esriWorkspaceType
        ReadOnly Property WorkspaceFactory As IWorkspaceFactory
    End Interface
End Namespace
