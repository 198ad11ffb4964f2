' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IWorkspace2.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("93b77b4a-a793-968b-7d47-13cd5950f047"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IWorkspace2
        ReadOnly Property NameExists(Type As esriDatasetType, Name As String) As Boolean
    End Interface
End Namespace
