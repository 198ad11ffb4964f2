' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.Geoprocessor.

Namespace ESRI.ArcGIS.Geoprocessor
    Public Class Geoprocessor
        Private ReadOnly _environment As New Dictionary(Of String, Object)(StringComparer.OrdinalIgnoreCase)
        Private ReadOnly _messages As New List(Of KeyValuePair(Of Integer, String))

        Public Property OverwriteOutput As Boolean
        Public Property AddOutputsToMap As Boolean = True
        Public Property LogHistory As Boolean = True
        Public ReadOnly Property IGeoProcessor As IGeoProcessor = New GeoProcessorSettings()

        Public Sub SetEnvironmentValue(environmentName As String, value As Object)
            _environment(environmentName) = value
        End Sub

        Public Function GetMessages(ByRef severity As Object) As String
            Dim level = If(severity Is Nothing, 0, Convert.ToInt32(severity))
            Return String.Join(Environment.NewLine, _messages.Where(Function(m) m.Key >= level).Select(Function(m) m.Value))
        End Function

        Public Function Validate(process As IGPProcess, updateValues As Boolean, Optional trackCancel As ITrackCancel = Nothing) As IGeoProcessorResult
            Return New GeoProcessorResultClass() With {.Status = esriJobStatus.esriJobSucceeded}
        End Function

        Public Function Execute(process As IGPProcess, trackCancel As ITrackCancel) As Object
            Dim result As New GeoProcessorResultClass() With {.Status = esriJobStatus.esriJobExecuting}
            RaiseEvent ToolExecuting(Me, New ToolExecutingEventArgs(result))
            If trackCancel IsNot Nothing AndAlso Not trackCancel.Continue() Then
                result.Status = esriJobStatus.esriJobCancelled
            Else
                result.Status = esriJobStatus.esriJobSucceeded
            End If
            _messages.Add(New KeyValuePair(Of Integer, String)(0, "Executed " & process.ToolName))
            RaiseEvent ToolExecuted(Me, New ToolExecutedEventArgs(result))
            Return result
        End Function

        Public Function ExecuteAsync(process As IGPProcess) As IGeoProcessorResult
            Return CType(Execute(process, Nothing), IGeoProcessorResult)
        End Function

        Private NotInheritable Class GeoProcessorSettings
            Implements IGeoProcessor, IGeoProcessor2

            Public Property OverwriteOutput As Boolean Implements IGeoProcessor.OverwriteOutput
            Public Property AddOutputsToMap As Boolean Implements IGeoProcessor.AddOutputsToMap
            Public Property LogHistory As Boolean Implements IGeoProcessor.LogHistory
            Public Property AddToResults As Boolean Implements IGeoProcessor2.AddToResults
        End Class

        Public Event ToolExecuting As EventHandler(Of ToolExecutingEventArgs)
        Public Event ToolExecuted As EventHandler(Of ToolExecutedEventArgs)
        Public Event MessagesCreated As EventHandler(Of MessagesCreatedEventArgs)
        Public Event ProgressChanged As EventHandler(Of ProgressChangedEventArgs)
    End Class
End Namespace
