' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.GeoProcessorResultClass.

Namespace ESRI.ArcGIS.Geoprocessing
    ''' <summary>The result of a tool run: its status, return value (the output) and messages.</summary>
    Public Class GeoProcessorResultClass
        Implements IGeoProcessorResult2, IGeoProcessorResult

        Friend Messages As New List(Of KeyValuePair(Of Integer, String))

        Public Property Status As esriJobStatus Implements IGeoProcessorResult.Status
        Public Property MaxSeverity As Integer Implements IGeoProcessorResult.MaxSeverity
        Public Property ReturnValue As Object Implements IGeoProcessorResult.ReturnValue

        ''' <summary>All messages (severity 0), or those of the severity (1 warnings, 2 errors), one a line.</summary>
        Public Function GetMessages(severity As Integer) As String Implements IGeoProcessorResult.GetMessages
            Return Join(Messages, severity)
        End Function

        Friend Shared Function Join(messages As List(Of KeyValuePair(Of Integer, String)), severity As Integer) As String
            Return String.Join(Environment.NewLine, messages.Where(Function(m) severity <= 0 OrElse m.Key = severity).Select(Function(m) m.Value))
        End Function

        ''' <summary>The tool has already finished when its result is handed out: nothing to cancel.</summary>
        Public Sub Cancel() Implements IGeoProcessorResult.Cancel
        End Sub
    End Class
End Namespace
