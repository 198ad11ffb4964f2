' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ConversionTools.FeatureClassToFeatureClass.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.ConversionTools
    Public Class FeatureClassToFeatureClass
        Inherits GPProcessBase
        Implements IGPProcess

        Public Sub New()
            MyBase.New("FeatureClassToFeatureClass", "conversion.tbx")
        End Sub

        Public Property in_features As Object
        Public Property out_path As Object
        Public Property out_name As Object
        Public Property where_clause As Object
        Public Property field_mapping As Object
        Public Property config_keyword As Object
    End Class
End Namespace
