' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesFile.CadWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesFile
    ''' <summary>Opens a folder of DXF drawings as a read-only CAD workspace; see ArcObjectsStandIn.GdbCad.</summary>
    Public Class CadWorkspaceFactoryClass
        Implements IWorkspaceFactory

        ''' <summary>CAD workspaces are not made: Nothing.</summary>
        Public Function Create(parentDirectory As String, Name As String, ConnectionProperties As IPropertySet, hWnd As Integer) As IWorkspaceName Implements IWorkspaceFactory.Create
            Return Nothing
        End Function
        Public Function GetClassID() As UID Implements IWorkspaceFactory.GetClassID
            Return New UIDClass With {.Value = "{9E2E7A28-CBE6-11D2-9F35-00C04F8ED1D8}"}
        End Function
        Public Function IsWorkspace(FileName As String) As Boolean Implements IWorkspaceFactory.IsWorkspace
            Return GdbCad.IsCadFolder(FileName)
        End Function
        Public Function OpenFromFile(FileName As String, hWnd As Integer) As IWorkspace Implements IWorkspaceFactory.OpenFromFile
            Return GdbCad.Open(FileName, Me)
        End Function
    End Class
End Namespace
