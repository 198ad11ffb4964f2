' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.RemoveSpatialIndex.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class RemoveSpatialIndex
        Inherits GPProcessBase
        Implements IGPProcess

        Public Sub New()
            MyBase.New("RemoveSpatialIndex", "management.tbx")
        End Sub

        Public Property in_features As Object
    End Class
End Namespace
