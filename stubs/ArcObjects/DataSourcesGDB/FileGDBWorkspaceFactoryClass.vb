' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.FileGDBWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesGDB
    ''' <summary>Makes and opens stand-in workspaces (FileGdb) kept at their path; see ArcObjectsStandIn.GdbWorkspace.</summary>
    Public Class FileGDBWorkspaceFactoryClass
        Implements IWorkspaceFactory

        Public Function Create(parentDirectory As String, Name As String, ConnectionProperties As IPropertySet, hWnd As Integer) As IWorkspaceName Implements IWorkspaceFactory.Create
            Return DirectCast(GdbWorkspace.Create(parentDirectory, Name, GdbKind.FileGdb, Me).FullName, IWorkspaceName)
        End Function
        Public Function GetClassID() As UID Implements IWorkspaceFactory.GetClassID
            Return New UIDClass With {.Value = "{71FE75F0-EA0C-4406-873E-B7D53748AE7E}"}
        End Function
        Public Function IsWorkspace(FileName As String) As Boolean Implements IWorkspaceFactory.IsWorkspace
            Return GdbWorkspace.IsWorkspacePath(FileName, GdbKind.FileGdb)
        End Function
        Public Function OpenFromFile(FileName As String, hWnd As Integer) As IWorkspace Implements IWorkspaceFactory.OpenFromFile
            Return GdbWorkspace.Open(FileName, GdbKind.FileGdb, Me)
        End Function
    End Class
End Namespace
