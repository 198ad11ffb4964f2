' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldsClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FieldsClass
        Implements IFields, IFieldsEdit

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
        Public Sub AddField(Field As IField) Implements IFieldsEdit.AddField
        End Sub
        Public WriteOnly Property FieldCount_2() As Integer Implements IFieldsEdit.FieldCount_2
            Set(value__ As Integer)
                StandInBag.PutValue(_bag, value__, "FieldCount_2")
            End Set
        End Property
        Public WriteOnly Property IFieldsEdit_Field(i As Integer) As IField Implements IFieldsEdit.Field
            Set(value__ As IField)
                StandInBag.PutValue(_bag, value__, "IFieldsEdit_Field", i)
            End Set
        End Property
    End Class
End Namespace
