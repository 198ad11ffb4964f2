' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ConversionTools.FeatureClassToFeatureClass.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.ConversionTools
    Public Class FeatureClassToFeatureClass
        Implements IGPProcess

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return "FeatureClassToFeatureClass"
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return "conversion.tbx"
            End Get
        End Property

        Public Property in_features As Object
        Public Property out_path As Object
        Public Property out_name As Object
        Public Property where_clause As Object
        Public Property field_mapping As Object
        Public Property config_keyword As Object
    End Class
End Namespace
