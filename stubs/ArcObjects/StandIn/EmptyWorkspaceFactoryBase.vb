' Plain stand-in for ESRI ArcObjects: the workspace factory of a kind the stand-in does not read (Excel, raster): no path is a workspace of it.

Namespace ArcObjectsStandIn
    Public MustInherit Class EmptyWorkspaceFactoryBase
        Implements IWorkspaceFactory

        Private ReadOnly _classID As String

        ''' <summary>classID: the factory's class id (Nothing: GetClassID answers Nothing).</summary>
        Protected Sub New(classID As String)
            _classID = classID
        End Sub

        Public Function Create(parentDirectory As String, Name As String, ConnectionProperties As IPropertySet, hWnd As Integer) As IWorkspaceName Implements IWorkspaceFactory.Create
            Return Nothing
        End Function
        Public Function GetClassID() As UID Implements IWorkspaceFactory.GetClassID
            If _classID Is Nothing Then Return Nothing
            Return New UIDClass With {.Value = _classID}
        End Function
        Public Function IsWorkspace(FileName As String) As Boolean Implements IWorkspaceFactory.IsWorkspace
            Return Nothing
        End Function
        Public Function OpenFromFile(FileName As String, hWnd As Integer) As IWorkspace Implements IWorkspaceFactory.OpenFromFile
            Return Nothing
        End Function
    End Class
End Namespace
