' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IWorkspaceName.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("86137dcd-dc3c-064d-5dce-09294d6bdfd0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IWorkspaceName
        Property PathName As String
        Property WorkspaceFactoryProgID As String
        ReadOnly Property WorkspaceFactory As IWorkspaceFactory
    End Interface
End Namespace
