' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldsClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FieldsClass
        Implements IFields, IFieldsEdit, IClone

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

        Friend Sub RemoveAt(index As Integer)
            _fields.RemoveAt(index)
        End Sub

        ''' <summary>A copy holding copies of the fields.</summary>
        Public Function Clone() As IClone Implements IClone.Clone
            Dim copy As New FieldsClass()
            For Each f In _fields
                copy._fields.Add(If(TypeOf f Is IClone, DirectCast(DirectCast(f, IClone).Clone(), IField), f))
            Next
            Return copy
        End Function

        Public Sub Assign(src As IClone) Implements IClone.Assign
            _fields.Clear()
            _fields.AddRange(DirectCast(DirectCast(src, IClone).Clone(), FieldsClass)._fields)
        End Sub

        Public Function IsEqual(other As IClone) As Boolean Implements IClone.IsEqual
            Dim o = TryCast(other, IFields)
            If o Is Nothing OrElse o.FieldCount <> _fields.Count Then Return False
            For i = 0 To _fields.Count - 1
                If Not String.Equals(o.Field(i).Name, _fields(i).Name, StringComparison.OrdinalIgnoreCase) OrElse o.Field(i).Type <> _fields(i).Type Then Return False
            Next
            Return True
        End Function

        Public Function IsIdentical(other As IClone) As Boolean Implements IClone.IsIdentical
            Return other Is Me
        End Function

        Public WriteOnly Property Field_2(i As Integer) As IField Implements IFieldsEdit.Field
            Set(value As IField)
                _fields(i) = value
            End Set
        End Property
    End Class
End Namespace
