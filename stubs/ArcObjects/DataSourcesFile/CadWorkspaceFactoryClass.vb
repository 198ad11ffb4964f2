' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesFile.CadWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesFile
    ''' <summary>The stand-in reads no CAD drawings: no path is a workspace of this kind.</summary>
    Public Class CadWorkspaceFactoryClass
        Implements IWorkspaceFactory

        Public Function Create(parentDirectory As String, Name As String, ConnectionProperties As IPropertySet, hWnd As Integer) As IWorkspaceName Implements IWorkspaceFactory.Create
            Return Nothing
        End Function
        Public Function GetClassID() As UID Implements IWorkspaceFactory.GetClassID
            Return New UIDClass With {.Value = "{9E2E7A28-CBE6-11D2-9F35-00C04F8ED1D8}"}
        End Function
        Public Function IsWorkspace(FileName As String) As Boolean Implements IWorkspaceFactory.IsWorkspace
            Return Nothing
        End Function
        Public Function OpenFromFile(FileName As String, hWnd As Integer) As IWorkspace Implements IWorkspaceFactory.OpenFromFile
            Return Nothing
        End Function
    End Class
End Namespace
