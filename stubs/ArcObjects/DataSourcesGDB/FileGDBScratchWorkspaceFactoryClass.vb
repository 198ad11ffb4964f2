' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.FileGDBScratchWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesGDB
    ''' <summary>Scratch workspaces (FileGdb) in the temporary folder: one default for the process, and new ones on request.</summary>
    Public Class FileGDBScratchWorkspaceFactoryClass
        Inherits ScratchWorkspaceFactoryBase
        Implements IScratchWorkspaceFactory2, IScratchWorkspaceFactory

        Public Sub New()
            MyBase.New(GdbKind.FileGdb)
        End Sub
    End Class
End Namespace
