' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesFile
    ''' <summary>Makes and opens stand-in workspaces (Shapefile) kept at their path; see ArcObjectsStandIn.GdbWorkspace.</summary>
    Public Class ShapefileWorkspaceFactoryClass
        Implements IWorkspaceFactory

        Public Function Create(parentDirectory As String, Name As String, ConnectionProperties As IPropertySet, hWnd As Integer) As IWorkspaceName Implements IWorkspaceFactory.Create
            Return DirectCast(GdbWorkspace.Create(parentDirectory, Name, GdbKind.Shapefile, Me).FullName, IWorkspaceName)
        End Function
        Public Function GetClassID() As UID Implements IWorkspaceFactory.GetClassID
            Return New UIDClass With {.Value = "{A06ADB96-D95C-11D1-AA81-00C04FA33A15}"}
        End Function
        Public Function IsWorkspace(FileName As String) As Boolean Implements IWorkspaceFactory.IsWorkspace
            Return GdbWorkspace.IsWorkspacePath(FileName, GdbKind.Shapefile)
        End Function
        Public Function OpenFromFile(FileName As String, hWnd As Integer) As IWorkspace Implements IWorkspaceFactory.OpenFromFile
            Return GdbWorkspace.Open(FileName, GdbKind.Shapefile, Me)
        End Function
    End Class
End Namespace
