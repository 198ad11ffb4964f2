' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.AddSpatialIndex.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class AddSpatialIndex
        Inherits GPProcessBase
        Implements IGPProcess

        Public Sub New()
            MyBase.New("AddSpatialIndex", "management.tbx")
        End Sub

        Public Property in_features As Object
        Public Property spatial_grid_1 As Object
        Public Property spatial_grid_2 As Object
        Public Property spatial_grid_3 As Object
    End Class
End Namespace
