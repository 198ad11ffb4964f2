' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldsClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FieldsClass
        Implements IFields, IFieldsEdit

        Private ReadOnly _fields As New List(Of IField)

        Public ReadOnly Property FieldCount As Integer Implements IFields.FieldCount
            Get
                Return _fields.Count
            End Get
        End Property

        Public ReadOnly Property Field(Index As Integer) As IField Implements IFields.Field
            Get
                Return _fields(Index)
            End Get
        End Property

        Public Function FindField(Name As String) As Integer Implements IFields.FindField
            Return _fields.FindIndex(Function(f) f IsNot Nothing AndAlso String.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase))
        End Function

        Public Sub AddField(newField As IField) Implements IFieldsEdit.AddField
            _fields.Add(newField)
        End Sub

        Public WriteOnly Property FieldCount_2 As Integer Implements IFieldsEdit.FieldCount_2
            Set(value As Integer)
                While _fields.Count < value
                    _fields.Add(Nothing)
                End While
                If _fields.Count > value Then _fields.RemoveRange(value, _fields.Count - value)
            End Set
        End Property

        Public WriteOnly Property Field_2(i As Integer) As IField Implements IFieldsEdit.Field
            Set(value As IField)
                _fields(i) = value
            End Set
        End Property
    End Class
End Namespace
