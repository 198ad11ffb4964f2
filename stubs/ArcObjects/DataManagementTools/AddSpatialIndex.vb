' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.AddSpatialIndex.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class AddSpatialIndex
        Implements IGPProcess

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return "AddSpatialIndex"
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return "management.tbx"
            End Get
        End Property

        Public Property in_features As Object
        Public Property spatial_grid_1 As Object
        Public Property spatial_grid_2 As Object
        Public Property spatial_grid_3 As Object
    End Class
End Namespace
