' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.CheckGeometry.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class CheckGeometry
        Inherits GPProcessBase
        Implements IGPProcess

        Public Sub New()
            MyBase.New("CheckGeometry", "management.tbx")
        End Sub

        Public Property in_features As Object
        Public Property out_table As Object
    End Class
End Namespace
