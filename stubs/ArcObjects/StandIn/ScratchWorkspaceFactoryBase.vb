' Plain stand-in for ESRI ArcObjects: the scratch workspaces shared by the stand-in ScratchWorkspaceFactoryClass and FileGDBScratchWorkspaceFactoryClass.

Namespace ArcObjectsStandIn
    ''' <summary>Scratch workspaces of one kind in the temporary folder: one default for the process, and new ones on request.</summary>
    Public MustInherit Class ScratchWorkspaceFactoryBase
        Implements IScratchWorkspaceFactory2, IScratchWorkspaceFactory

        Private Shared ReadOnly _defaults As New Dictionary(Of GdbKind, IWorkspace)
        Private Shared ReadOnly _counts As New Dictionary(Of GdbKind, Integer)
        Private ReadOnly _kind As GdbKind

        Protected Sub New(kind As GdbKind)
            _kind = kind
        End Sub

        Private Shared Function Folder() As String
            Dim dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ArcObjectsStandIn", "scratch" & System.Diagnostics.Process.GetCurrentProcess().Id)
            System.IO.Directory.CreateDirectory(dir)
            Return dir
        End Function

        Private Function FreeName() As String
            Dim extension = If(_kind = GdbKind.FileGdb, ".gdb", ".mdb")
            Dim name As String
            Do
                Dim count As Integer
                _counts.TryGetValue(_kind, count)
                _counts(_kind) = count + 1
                name = "scratch" & (count + 1)
            Loop While System.IO.File.Exists(System.IO.Path.Combine(Folder(), name & extension)) OrElse System.IO.Directory.Exists(System.IO.Path.Combine(Folder(), name & extension))
            Return name
        End Function

        Private Function NewFactory() As IWorkspaceFactory
            If _kind = GdbKind.FileGdb Then Return New FileGDBWorkspaceFactoryClass()
            Return New AccessWorkspaceFactoryClass()
        End Function

        Public ReadOnly Property DefaultScratchWorkspace As IWorkspace Implements IScratchWorkspaceFactory2.DefaultScratchWorkspace
            Get
                SyncLock _defaults
                    Dim current As IWorkspace = Nothing
                    If Not _defaults.TryGetValue(_kind, current) OrElse GdbWorkspace.Find(current.PathName) Is Nothing Then
                        current = GdbWorkspace.Create(Folder(), FreeName(), _kind, NewFactory())
                        _defaults(_kind) = current
                    End If
                    Return current
                End SyncLock
            End Get
        End Property

        Public Function CreateNewScratchWorkspace() As IWorkspace Implements IScratchWorkspaceFactory.CreateNewScratchWorkspace
            SyncLock _defaults
                Return GdbWorkspace.Create(Folder(), FreeName(), _kind, NewFactory())
            End SyncLock
        End Function
    End Class
End Namespace
