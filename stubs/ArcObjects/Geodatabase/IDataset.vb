' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IDataset.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("8c836e59-0b72-87af-debf-66c23dc908ca"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDataset
        ReadOnly Property Name As String
        ReadOnly Property BrowseName As String
        ReadOnly Property Type As esriDatasetType
        ReadOnly Property Workspace As IWorkspace
        ReadOnly Property FullName As IName
        Function CanDelete() As Boolean
        Sub Delete()
        Sub Rename(Name As String)
    End Interface
End Namespace
