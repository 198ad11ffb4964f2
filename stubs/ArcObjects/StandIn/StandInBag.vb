' Plain stand-in for ESRI ArcObjects: the value store behind the stand-in classes' indexed properties.
Imports System.Collections.Generic

Namespace ArcObjectsStandIn
    Friend Module StandInBag
        Private Function Key(name As String, args As Object()) As String
            Dim parts As New List(Of String) From {name}
            For Each a In args
                parts.Add(If(a Is Nothing, "", a.ToString()))
            Next
            Return String.Join(ChrW(1), parts)
        End Function

        Public Function GetValue(Of T)(bag As Dictionary(Of String, Object), name As String, ParamArray args As Object()) As T
            Dim v As Object = Nothing
            If bag.TryGetValue(Key(name, args), v) AndAlso v IsNot Nothing Then Return CType(v, T)
            Return Nothing
        End Function

        Public Sub PutValue(bag As Dictionary(Of String, Object), value As Object, name As String, ParamArray args As Object())
            bag(Key(name, args)) = value
        End Sub
    End Module
End Namespace
