' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.AnalysisTools.Intersect.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.AnalysisTools
    Public Class Intersect
        Inherits GPProcessBase
        Implements IGPProcess

        ''' <summary>
        ''' This stub has only the empty constructor, while the ArcObjects class also has one taking
        ''' the inputs and the output feature class.
        ''' </summary>
        Public Sub New()
            MyBase.New("Intersect", "analysis_tools.tbx")
        End Sub

        Public Property in_features As Object
        Public Property out_feature_class As Object
        Public Property join_attributes As Object
        Public Property cluster_tolerance As Object
        Public Property output_type As Object
    End Class
End Namespace
