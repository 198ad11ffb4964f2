' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.SetClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class SetClass
        Implements ISet

        Public Sub Add(unk As Object) Implements ISet.Add
        End Sub
        Public Property Count As Integer Implements ISet.Count
        Public Function [Next]() As Object Implements ISet.Next
            Return Nothing
        End Function
        Public Sub Reset() Implements ISet.Reset
        End Sub
    End Class
End Namespace
