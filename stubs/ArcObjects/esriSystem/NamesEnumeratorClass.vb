' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.NamesEnumeratorClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class NamesEnumeratorClass
        Implements IEnumName, IEnumNameEdit

        Private ReadOnly _names As New List(Of IName)
        Private _position As Integer

        Public Sub Add(Name As IName) Implements IEnumNameEdit.Add
            _names.Add(Name)
        End Sub

        Public Function [Next]() As IName Implements IEnumName.Next
            If _position >= _names.Count Then Return Nothing
            _position += 1
            Return _names(_position - 1)
        End Function

        Public Sub Reset() Implements IEnumName.Reset
            _position = 0
        End Sub
    End Class
End Namespace
