' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.GPUtilitiesClass.

Namespace ESRI.ArcGIS.Geoprocessing
    Public Class GPUtilitiesClass
        Implements IGPUtilities2, IGPUtilities

        Public Function GetGxObjectFromLocation(catalogPath As String) As Object Implements IGPUtilities2.GetGxObjectFromLocation
            Return Nothing
        End Function
        Public Function OpenFromString(catalogPath As String) As Object Implements IGPUtilities.OpenFromString
            Return Nothing
        End Function
        Public Sub RemoveInternalLayer(sLayerName As String) Implements IGPUtilities.RemoveInternalLayer
        End Sub
        Public Function OpenDatasetFromLocation(catalogPath As String) As IDataset Implements IGPUtilities.OpenDatasetFromLocation
            Return Nothing
        End Function
    End Class
End Namespace
