' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesRaster.RasterWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesRaster
    Public Class RasterWorkspaceFactoryClass
        Inherits EmptyWorkspaceFactoryBase
        Implements IWorkspaceFactory

        Public Sub New()
            MyBase.New(Nothing)
        End Sub
    End Class
End Namespace
