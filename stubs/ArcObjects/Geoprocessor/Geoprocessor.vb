' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.Geoprocessor.

Namespace ESRI.ArcGIS.Geoprocessor
    Public Class Geoprocessor
        Public Property OverwriteOutput As Boolean
        Public Property AddOutputsToMap As Boolean = True
        Public Property LogHistory As Boolean = True

        Public Event ToolExecuting As EventHandler(Of ToolExecutingEventArgs)
        Public Event ToolExecuted As EventHandler(Of ToolExecutedEventArgs)
        Public Event MessagesCreated As EventHandler(Of MessagesCreatedEventArgs)
        Public Event ProgressChanged As EventHandler(Of ProgressChangedEventArgs)
    End Class
End Namespace
