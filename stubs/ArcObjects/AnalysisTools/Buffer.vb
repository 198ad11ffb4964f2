' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.AnalysisTools.Buffer.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.AnalysisTools
    Public Class Buffer
        Implements IGPProcess

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return "Buffer"
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return "analysis_tools.tbx"
            End Get
        End Property

        Public Property in_features As Object
        Public Property out_feature_class As Object
        Public Property buffer_distance_or_field As Object
        Public Property line_side As Object
        Public Property line_end_type As Object
        Public Property dissolve_option As Object
        Public Property dissolve_field As Object
    End Class
End Namespace
