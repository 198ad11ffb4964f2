' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.InMemoryWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesGDB
    ''' <summary>Makes and opens stand-in workspaces (InMemory) kept at their path; see ArcObjectsStandIn.GdbWorkspace.</summary>
    Public Class InMemoryWorkspaceFactoryClass
        Implements IWorkspaceFactory

        Public Function Create(parentDirectory As String, Name As String, ConnectionProperties As IPropertySet, hWnd As Integer) As IWorkspaceName Implements IWorkspaceFactory.Create
            Return DirectCast(GdbWorkspace.Create(parentDirectory, Name, GdbKind.InMemory, Me).FullName, IWorkspaceName)
        End Function
        Public Function GetClassID() As UID Implements IWorkspaceFactory.GetClassID
            Return New UIDClass With {.Value = "{2B29AA83-DA49-4E2C-A4AC-3C1F4B6F46D7}"}
        End Function
        Public Function IsWorkspace(FileName As String) As Boolean Implements IWorkspaceFactory.IsWorkspace
            Return GdbWorkspace.IsWorkspacePath(FileName, GdbKind.InMemory)
        End Function
        Public Function OpenFromFile(FileName As String, hWnd As Integer) As IWorkspace Implements IWorkspaceFactory.OpenFromFile
            Return GdbWorkspace.Open(FileName, GdbKind.InMemory, Me)
        End Function
    End Class
End Namespace
