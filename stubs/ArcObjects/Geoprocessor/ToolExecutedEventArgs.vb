' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.ToolExecutedEventArgs.

Namespace ESRI.ArcGIS.Geoprocessor
    Public Class ToolExecutedEventArgs
        Inherits EventArgs

        Public Sub New(result As IGeoProcessorResult2)
            GPResult = result
        End Sub

        Public ReadOnly Property GPResult As IGeoProcessorResult2
    End Class
End Namespace
