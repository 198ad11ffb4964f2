' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.AnalysisTools.Intersect.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.AnalysisTools
    Public Class Intersect
        Implements IGPProcess

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return "Intersect"
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return "analysis_tools.tbx"
            End Get
        End Property

        Public Property in_features As Object
        Public Property out_feature_class As Object
        Public Property join_attributes As Object
        Public Property cluster_tolerance As Object
        Public Property output_type As Object
    End Class
End Namespace
