' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IWorkspaceFactory.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("e33f5960-1236-a118-0447-f2b0214326a5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IWorkspaceFactory
        ''' <summary>
        ''' Lacks ArcObjects' Open, Copy, Move and WorkspaceType members.
        ''' </summary>
        Function Create(parentDirectory As String, Name As String, ConnectionProperties As IPropertySet, hWnd As Integer) As IWorkspaceName
        Function GetClassID() As UID
        Function IsWorkspace(FileName As String) As Boolean
        Function OpenFromFile(FileName As String, hWnd As Integer) As IWorkspace
    End Interface
End Namespace
