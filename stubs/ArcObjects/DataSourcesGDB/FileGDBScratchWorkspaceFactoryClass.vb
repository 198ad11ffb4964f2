' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.FileGDBScratchWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesGDB
    Public Class FileGDBScratchWorkspaceFactoryClass
        Implements IScratchWorkspaceFactory2, IScratchWorkspaceFactory

        Public Property DefaultScratchWorkspace As IWorkspace Implements IScratchWorkspaceFactory2.DefaultScratchWorkspace
        Public Function CreateNewScratchWorkspace() As IWorkspace Implements IScratchWorkspaceFactory.CreateNewScratchWorkspace
            Return Nothing
        End Function
    End Class
End Namespace
