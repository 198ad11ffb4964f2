' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesOleDB.ExcelWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesOleDB
    ''' <summary>The stand-in reads no Excel workbooks: no path is a workspace of this kind.</summary>
    Public Class ExcelWorkspaceFactoryClass
        Implements IWorkspaceFactory

        Public Function Create(parentDirectory As String, Name As String, ConnectionProperties As IPropertySet, hWnd As Integer) As IWorkspaceName Implements IWorkspaceFactory.Create
            Return Nothing
        End Function
        Public Function GetClassID() As UID Implements IWorkspaceFactory.GetClassID
            Return New UIDClass With {.Value = "{30F6F271-852B-4EE8-BD2D-099F51D6B238}"}
        End Function
        Public Function IsWorkspace(FileName As String) As Boolean Implements IWorkspaceFactory.IsWorkspace
            Return Nothing
        End Function
        Public Function OpenFromFile(FileName As String, hWnd As Integer) As IWorkspace Implements IWorkspaceFactory.OpenFromFile
            Return Nothing
        End Function
    End Class
End Namespace
