' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesGDB
    ''' <summary>Makes and opens stand-in workspaces (PersonalGdb) kept at their path; see ArcObjectsStandIn.GdbWorkspace.</summary>
    Public Class AccessWorkspaceFactoryClass
        Implements IWorkspaceFactory

        Public Function Create(parentDirectory As String, Name As String, ConnectionProperties As IPropertySet, hWnd As Integer) As IWorkspaceName Implements IWorkspaceFactory.Create
            Return DirectCast(GdbWorkspace.Create(parentDirectory, Name, GdbKind.PersonalGdb, Me).FullName, IWorkspaceName)
        End Function
        Public Function GetClassID() As UID Implements IWorkspaceFactory.GetClassID
            Return New UIDClass With {.Value = "{DD48C96A-D92A-11D1-AA81-00C04FA33A15}"}
        End Function
        Public Function IsWorkspace(FileName As String) As Boolean Implements IWorkspaceFactory.IsWorkspace
            Return GdbWorkspace.IsWorkspacePath(FileName, GdbKind.PersonalGdb)
        End Function
        Public Function OpenFromFile(FileName As String, hWnd As Integer) As IWorkspace Implements IWorkspaceFactory.OpenFromFile
            Return GdbWorkspace.Open(FileName, GdbKind.PersonalGdb, Me)
        End Function
    End Class
End Namespace
