' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.SetClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class SetClass
        Inherits ListEnumerator(Of Object)
        Implements ISet

        Public Sub Add(unk As Object) Implements ISet.Add
            Items.Add(unk)
        End Sub

        Public ReadOnly Property Count As Integer Implements ISet.Count
            Get
                Return Items.Count
            End Get
        End Property

        Public Function [Next]() As Object Implements ISet.Next
            Return NextItem()
        End Function

        Public Sub Reset() Implements ISet.Reset
            ResetPosition()
        End Sub
    End Class
End Namespace
