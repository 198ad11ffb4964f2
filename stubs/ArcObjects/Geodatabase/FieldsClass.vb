' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldsClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FieldsClass
        Implements Fields, IFields, IFieldsEdit

        Private ReadOnly _bag As New Dictionary(Of String, Object)
        Public Property FieldCount As Integer Implements IFields.FieldCount
        Public ReadOnly Property Field(Index As Integer) As IField Implements IFields.Field
            Get
                Return StandInBag.GetValue(Of IField)(_bag, "Field", Index)
            End Get
        End Property
        Public Function FindField(Name As String) As Integer Implements IFields.FindField
            Return Nothing
        End Function
    End Class
End Namespace
