' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.SetClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class SetClass
        Implements ISet

        Private ReadOnly _items As New List(Of Object)
        Private _position As Integer

        Public Sub Add(unk As Object) Implements ISet.Add
            _items.Add(unk)
        End Sub

        Public ReadOnly Property Count As Integer Implements ISet.Count
            Get
                Return _items.Count
            End Get
        End Property

        Public Function [Next]() As Object Implements ISet.Next
            If _position >= _items.Count Then Return Nothing
            _position += 1
            Return _items(_position - 1)
        End Function

        Public Sub Reset() Implements ISet.Reset
            _position = 0
        End Sub
    End Class
End Namespace
