' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.ScratchWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesGDB
    ''' <summary>Scratch workspaces (PersonalGdb) in the temporary folder: one default for the process, and new ones on request.</summary>
    Public Class ScratchWorkspaceFactoryClass
        Inherits ScratchWorkspaceFactoryBase
        Implements IScratchWorkspaceFactory2, IScratchWorkspaceFactory

        Public Sub New()
            MyBase.New(GdbKind.PersonalGdb)
        End Sub
    End Class
End Namespace
