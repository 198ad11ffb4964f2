' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.Geoprocessor.

Namespace ESRI.ArcGIS.Geoprocessor
    ''' <summary>Runs the stand-in tools (ArcObjectsStandIn.GpTools) at once, on the calling thread: Execute throws a
    ''' COMException when the tool fails, ExecuteAsync returns the failed result; both raise the events.</summary>
    Public Class Geoprocessor
        Private ReadOnly _environment As New Dictionary(Of String, Object)(StringComparer.OrdinalIgnoreCase)
        Private _messages As New List(Of KeyValuePair(Of Integer, String))
        Private ReadOnly _settings As New GeoProcessorSettings()

        Public Property OverwriteOutput As Boolean
            Get
                Return _settings.OverwriteOutput
            End Get
            Set(value As Boolean)
                _settings.OverwriteOutput = value
            End Set
        End Property

        ''' <summary>Outputs are not added to a map by the stand-in.</summary>
        Public Property AddOutputsToMap As Boolean
            Get
                Return _settings.AddOutputsToMap
            End Get
            Set(value As Boolean)
                _settings.AddOutputsToMap = value
            End Set
        End Property

        Public Property LogHistory As Boolean
            Get
                Return _settings.LogHistory
            End Get
            Set(value As Boolean)
                _settings.LogHistory = value
            End Set
        End Property

        Public ReadOnly Property IGeoProcessor As IGeoProcessor
            Get
                Return _settings
            End Get
        End Property

        Public Sub SetEnvironmentValue(environmentName As String, value As Object)
            _environment(environmentName) = value
        End Sub

        ''' <summary>The messages of the last tool run: all (severity 0), or those of the severity (1 warnings, 2 errors).</summary>
        Public Function GetMessages(ByRef severity As Object) As String
            Dim level = If(severity Is Nothing, 0, Convert.ToInt32(severity))
            Return GeoProcessorResultClass.Join(_messages, level)
        End Function

        ''' <summary>
        ''' In this stub, Validate reports success without looking at the tool, updateValues or
        ''' trackCancel. ArcObjects' Validate checks the tool's parameters and can return errors in
        ''' the result's messages.
        ''' </summary>
        Public Function Validate(process As IGPProcess, updateValues As Boolean, Optional trackCancel As ITrackCancel = Nothing) As IGeoProcessorResult
            Return New GeoProcessorResultClass() With {.Status = esriJobStatus.esriJobSucceeded}
        End Function

        Public Function Execute(process As IGPProcess, trackCancel As ITrackCancel) As Object
            Dim result = Run(process, trackCancel)
            Select Case result.Status
                Case esriJobStatus.esriJobCancelled
                    Throw New COMException("Cancelled function", &H80004004)
                Case esriJobStatus.esriJobFailed
                    Throw New COMException(result.GetMessages(2), &H80004005)
            End Select
            Return result
        End Function

        Public Function ExecuteAsync(process As IGPProcess) As IGeoProcessorResult
            Return Run(process, Nothing)
        End Function

        Private Function Run(process As IGPProcess, trackCancel As ITrackCancel) As GeoProcessorResultClass
            Dim context As New GpContext With {.Environment = _environment, .OverwriteOutput = OverwriteOutput, .TrackCancel = trackCancel}
            context.Progress = Sub(percent) RaiseEvent ProgressChanged(Me, New ProgressChangedEventArgs(ProgressChangedType.Position, percent, Nothing))
            _messages = context.Messages
            Dim result As New GeoProcessorResultClass() With {.Status = esriJobStatus.esriJobExecuting, .Messages = context.Messages}
            Dim started = DateTime.Now
            context.AddMessage(0, "Executing: " & process.ToolName & " " & ParameterText(process))
            context.AddMessage(0, "Start Time: " & started.ToString("F"))
            RaiseEvent ToolExecuting(Me, New ToolExecutingEventArgs(result))
            RaiseEvent ProgressChanged(Me, New ProgressChangedEventArgs(ProgressChangedType.Show, 0, Nothing))
            RaiseEvent ProgressChanged(Me, New ProgressChangedEventArgs(ProgressChangedType.Message, 0, "Executing (" & process.ToolName & ")..."))
            Dim elapsed = Function() " (Elapsed Time: " & (DateTime.Now - started).TotalSeconds.ToString("0.00") & " seconds)"
            Try
                context.CheckCancel()
                result.ReturnValue = GpTools.Run(process, context)
                result.Status = esriJobStatus.esriJobSucceeded
                context.AddMessage(0, "Succeeded at " & DateTime.Now.ToString("F") & elapsed())
            Catch ex As GpCancelledException
                result.Status = esriJobStatus.esriJobCancelled
                context.AddMessage(2, "Cancelled function")
                context.AddMessage(2, "Failed to execute (" & process.ToolName & ").")
            Catch ex As Exception
                result.Status = esriJobStatus.esriJobFailed
                If TypeOf ex Is GpToolException Then
                    context.AddMessage(2, ex.Message)
                Else
                    context.AddMessage(2, "ERROR 999999: Error executing function. " & ex.Message)
                End If
                context.AddMessage(2, "Failed to execute (" & process.ToolName & ").")
                context.AddMessage(2, "Failed at " & DateTime.Now.ToString("F") & elapsed())
            End Try
            result.MaxSeverity = If(context.Messages.Count = 0, 0, context.Messages.Max(Function(m) m.Key))
            RaiseEvent MessagesCreated(Me, New MessagesCreatedEventArgs())
            RaiseEvent ProgressChanged(Me, New ProgressChangedEventArgs(ProgressChangedType.Hide, 100, Nothing))
            RaiseEvent ToolExecuted(Me, New ToolExecutedEventArgs(result))
            Return result
        End Function

        ''' <summary>The tool's parameters as the "Executing:" message lists them (# for those not set).</summary>
        Private Shared Function ParameterText(process As IGPProcess) As String
            Dim values As New List(Of String)
            For Each p In process.GetType().GetProperties()
                If p.Name = "ToolName" OrElse p.Name = "ToolboxName" OrElse p.GetIndexParameters().Length > 0 Then Continue For
                Dim v = p.GetValue(process, Nothing)
                Dim table = TryCast(v, GdbTable)
                Dim layer = TryCast(v, ESRI.ArcGIS.Carto.ILayer)
                values.Add(If(table IsNot Nothing, Gp.PathOf(table), If(layer IsNot Nothing, layer.Name, If(Gp.Text(v), "#"))))
            Next
            Return String.Join(" ", values)
        End Function

        Private NotInheritable Class GeoProcessorSettings
            Implements IGeoProcessor, IGeoProcessor2

            Public Property OverwriteOutput As Boolean Implements IGeoProcessor.OverwriteOutput
            Public Property AddOutputsToMap As Boolean = True Implements IGeoProcessor.AddOutputsToMap
            Public Property LogHistory As Boolean = True Implements IGeoProcessor.LogHistory
            Public Property AddToResults As Boolean Implements IGeoProcessor2.AddToResults
        End Class

        Public Event ToolExecuting As EventHandler(Of ToolExecutingEventArgs)
        Public Event ToolExecuted As EventHandler(Of ToolExecutedEventArgs)
        Public Event MessagesCreated As EventHandler(Of MessagesCreatedEventArgs)
        Public Event ProgressChanged As EventHandler(Of ProgressChangedEventArgs)
    End Class
End Namespace
