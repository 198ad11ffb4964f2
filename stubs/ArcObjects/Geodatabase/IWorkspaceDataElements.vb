' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IWorkspaceDataElements.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("327f08df-362c-2e96-9344-7769d523b6d7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IWorkspaceDataElements
        Function GetDatasetDataElement(DatasetName As IDatasetName, BrowseOptions As IDEBrowseOptions) As IDataElement
    End Interface
End Namespace
