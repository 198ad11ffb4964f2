' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesOleDB.ExcelWorkspaceFactoryClass.

Namespace ESRI.ArcGIS.DataSourcesOleDB
    ''' <summary>The stand-in reads no Excel workbooks: no path is a workspace of this kind.</summary>
    Public Class ExcelWorkspaceFactoryClass
        Inherits EmptyWorkspaceFactoryBase
        Implements IWorkspaceFactory

        Public Sub New()
            MyBase.New("{30F6F271-852B-4EE8-BD2D-099F51D6B238}")
        End Sub
    End Class
End Namespace
