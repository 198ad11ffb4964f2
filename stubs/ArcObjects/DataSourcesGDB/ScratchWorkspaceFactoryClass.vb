' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.ScratchWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesGDB
    ''' <summary>Scratch workspaces (PersonalGdb) in the temporary folder: one default for the process, and new ones on request.</summary>
    Public Class ScratchWorkspaceFactoryClass
        Implements IScratchWorkspaceFactory2, IScratchWorkspaceFactory

        Private Shared _default As IWorkspace
        Private Shared _count As Integer

        Private Shared Function Folder() As String
            Dim dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ArcObjectsStandIn", "scratch" & System.Diagnostics.Process.GetCurrentProcess().Id)
            System.IO.Directory.CreateDirectory(dir)
            Return dir
        End Function

        Private Shared Function FreeName() As String
            Dim name As String
            Do
                name = "scratch" & System.Threading.Interlocked.Increment(_count)
            Loop While System.IO.File.Exists(System.IO.Path.Combine(Folder(), name & ".mdb")) OrElse System.IO.Directory.Exists(System.IO.Path.Combine(Folder(), name & ".mdb"))
            Return name
        End Function

        Private Shared Function NewFactory() As IWorkspaceFactory
            Return New AccessWorkspaceFactoryClass()
        End Function

        Public ReadOnly Property DefaultScratchWorkspace As IWorkspace Implements IScratchWorkspaceFactory2.DefaultScratchWorkspace
            Get
                SyncLock GetType(ScratchWorkspaceFactoryClass)
                    If _default Is Nothing OrElse GdbWorkspace.Find(_default.PathName) Is Nothing Then
                        _default = GdbWorkspace.Create(Folder(), FreeName(), GdbKind.PersonalGdb, NewFactory())
                    End If
                    Return _default
                End SyncLock
            End Get
        End Property

        Public Function CreateNewScratchWorkspace() As IWorkspace Implements IScratchWorkspaceFactory.CreateNewScratchWorkspace
            SyncLock GetType(ScratchWorkspaceFactoryClass)
                Return GdbWorkspace.Create(Folder(), FreeName(), GdbKind.PersonalGdb, NewFactory())
            End SyncLock
        End Function
    End Class
End Namespace
