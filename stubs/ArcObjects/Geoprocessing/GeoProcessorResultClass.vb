' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.GeoProcessorResultClass.

Namespace ESRI.ArcGIS.Geoprocessing
    Public Class GeoProcessorResultClass
        Implements IGeoProcessorResult2, IGeoProcessorResult

        Public Property Status As esriJobStatus Implements IGeoProcessorResult.Status
        Public Property MaxSeverity As Integer Implements IGeoProcessorResult.MaxSeverity
        Public Function GetMessages(severity As Integer) As String Implements IGeoProcessorResult.GetMessages
            Return Nothing
        End Function
        Public Sub Cancel() Implements IGeoProcessorResult.Cancel
        End Sub
    End Class
End Namespace
