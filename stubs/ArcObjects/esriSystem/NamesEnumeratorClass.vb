' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.NamesEnumeratorClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class NamesEnumeratorClass
        Implements IEnumName, IEnumNameEdit

        Public Function [Next]() As IName Implements IEnumName.Next
            Return Nothing
        End Function
        Public Sub Reset() Implements IEnumName.Reset
        End Sub
        Public Sub Add(Name As IName) Implements IEnumNameEdit.Add
        End Sub
    End Class
End Namespace
