' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.MakeFeatureLayer.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class MakeFeatureLayer
        Implements IGPProcess

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return "MakeFeatureLayer"
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return "management.tbx"
            End Get
        End Property

        Public Property in_features As Object
        Public Property out_layer As Object
        Public Property where_clause As Object
        Public Property workspace As Object
        Public Property field_info As Object
    End Class
End Namespace
