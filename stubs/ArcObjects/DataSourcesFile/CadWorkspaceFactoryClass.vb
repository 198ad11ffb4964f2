' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesFile.CadWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesFile
    Public Class CadWorkspaceFactoryClass
        Implements IWorkspaceFactory

        Public Function Create(parentDirectory As String, Name As String, ConnectionProperties As IPropertySet, hWnd As Integer) As IWorkspaceName Implements IWorkspaceFactory.Create
            Return Nothing
        End Function
        Public Function GetClassID() As UID Implements IWorkspaceFactory.GetClassID
            Return Nothing
        End Function
        Public Function IsWorkspace(FileName As String) As Boolean Implements IWorkspaceFactory.IsWorkspace
            Return Nothing
        End Function
        Public Function OpenFromFile(FileName As String, hWnd As Integer) As IWorkspace Implements IWorkspaceFactory.OpenFromFile
            Return Nothing
        End Function
    End Class
End Namespace
