' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.NamesEnumeratorClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class NamesEnumeratorClass
        Inherits ListEnumerator(Of IName)
        Implements IEnumName, IEnumNameEdit

        Public Sub Add(Name As IName) Implements IEnumNameEdit.Add
            Items.Add(Name)
        End Sub

        Public Function [Next]() As IName Implements IEnumName.Next
            Return NextItem()
        End Function

        Public Sub Reset() Implements IEnumName.Reset
            ResetPosition()
        End Sub
    End Class
End Namespace
