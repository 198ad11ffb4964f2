' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.MakeFeatureLayer.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class MakeFeatureLayer
        Inherits GPProcessBase
        Implements IGPProcess

        Public Sub New()
            MyBase.New("MakeFeatureLayer", "management.tbx")
        End Sub

        Public Property in_features As Object
        Public Property out_layer As Object
        Public Property where_clause As Object
        Public Property workspace As Object
        Public Property field_info As Object
    End Class
End Namespace
