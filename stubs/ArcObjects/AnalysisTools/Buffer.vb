' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.AnalysisTools.Buffer.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.AnalysisTools
    Public Class Buffer
        Inherits GPProcessBase
        Implements IGPProcess

        ''' <summary>
        ''' This stub has only the empty constructor, while the ArcObjects class also has one taking
        ''' the input features, output class and distance.
        ''' </summary>
        Public Sub New()
            MyBase.New("Buffer", "analysis_tools.tbx")
        End Sub

        Public Property in_features As Object
        Public Property out_feature_class As Object
        Public Property buffer_distance_or_field As Object
        Public Property line_side As Object
        Public Property line_end_type As Object
        Public Property dissolve_option As Object
        Public Property dissolve_field As Object
    End Class
End Namespace
