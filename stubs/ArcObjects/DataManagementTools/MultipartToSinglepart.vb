' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.MultipartToSinglepart.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class MultipartToSinglepart
        Implements IGPProcess

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return "MultipartToSinglepart"
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return "management.tbx"
            End Get
        End Property

        Public Property in_features As Object
        Public Property out_feature_class As Object
    End Class
End Namespace
