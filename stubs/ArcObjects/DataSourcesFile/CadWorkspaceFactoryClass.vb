' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesFile.CadWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesFile
    ''' <summary>The stand-in reads no CAD drawings: no path is a workspace of this kind.</summary>
    Public Class CadWorkspaceFactoryClass
        Inherits EmptyWorkspaceFactoryBase
        Implements IWorkspaceFactory

        Public Sub New()
            MyBase.New("{9E2E7A28-CBE6-11D2-9F35-00C04F8ED1D8}")
        End Sub
    End Class
End Namespace
