' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.AnalysisTools.Clip.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.AnalysisTools
    Public Class Clip
        Inherits GPProcessBase
        Implements IGPProcess

        ''' <summary>
        ''' This stub has only the empty constructor, while the ArcObjects class also has one taking
        ''' the input, clip and output features.
        ''' </summary>
        Public Sub New()
            MyBase.New("Clip", "analysis_tools.tbx")
        End Sub

        Public Property in_features As Object
        Public Property clip_features As Object
        Public Property out_feature_class As Object
        Public Property cluster_tolerance As Object
    End Class
End Namespace
