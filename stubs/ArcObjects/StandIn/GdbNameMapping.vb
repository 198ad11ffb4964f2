' Plain stand-in for ESRI ArcObjects: the name mapping of a stand-in geodatabase transfer or XML import.

Namespace ArcObjectsStandIn
    ''' <summary>Source dataset names and the names they get in the target workspace.</summary>
    Public Class GdbNameMapping
        Implements IEnumNameMapping

        Friend ReadOnly Sources As New List(Of IDatasetName)
        Private ReadOnly _targets As New Dictionary(Of String, String)(StringComparer.OrdinalIgnoreCase)

        ''' <summary>Gives each name a free one in the workspace (NAME, NAME_1, ...); true when one had to change.</summary>
        Friend Function MapNames(names As List(Of String), target As GdbWorkspace) As Boolean
            Dim conflicts = False
            Dim taken As New HashSet(Of String)(StringComparer.OrdinalIgnoreCase)
            For Each n In names
                Dim candidate = n, k = 0
                While taken.Contains(candidate) OrElse target.FindTable(candidate) IsNot Nothing OrElse
                      target.FeatureDatasets.Any(Function(d) String.Equals(d.DatasetName, candidate, StringComparison.OrdinalIgnoreCase))
                    k += 1
                    candidate = n & "_" & k
                End While
                If k > 0 Then conflicts = True
                taken.Add(candidate)
                _targets(n) = candidate
            Next
            Return conflicts
        End Function

        Friend Function TargetName(sourceName As String) As String
            Dim t As String = Nothing
            Return If(_targets.TryGetValue(sourceName, t), t, sourceName)
        End Function
    End Class
End Namespace
