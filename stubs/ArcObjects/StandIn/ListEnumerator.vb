' Plain stand-in for ESRI ArcObjects: the list walk shared by the stand-in enumerator classes (Next, Reset).

Namespace ArcObjectsStandIn
    ''' <summary>The items of a list one by one; after the last, the given end value (default Nothing).</summary>
    Public Class ListEnumerator(Of T)
        Friend ReadOnly Items As List(Of T)
        Private ReadOnly _after As T
        Private _pos As Integer

        Friend Sub New()
            Me.New(New List(Of T))
        End Sub

        Friend Sub New(items As List(Of T), Optional after As T = Nothing)
            Me.Items = items
            _after = after
        End Sub

        Friend Function NextItem() As T
            If _pos >= Items.Count Then Return _after
            _pos += 1
            Return Items(_pos - 1)
        End Function

        Friend Sub ResetPosition()
            _pos = 0
        End Sub
    End Class
End Namespace
