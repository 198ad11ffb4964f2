' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.MultipartToSinglepart.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class MultipartToSinglepart
        Inherits GPProcessBase
        Implements IGPProcess

        Public Sub New()
            MyBase.New("MultipartToSinglepart", "management.tbx")
        End Sub

        Public Property in_features As Object
        Public Property out_feature_class As Object
    End Class
End Namespace
