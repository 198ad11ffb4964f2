' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldCheckerClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>Checks field names for a workspace: characters other than letters, digits and underscores become
    ''' underscores, a leading digit gets an underscore, shapefile names are cut to ten characters, repeated names get a
    ''' number. The fixed fields are copies; the errors name the fields that changed (none: Nothing).</summary>
    Public Class FieldCheckerClass
        Implements IFieldChecker

        Public Property ValidateWorkspace As IWorkspace Implements IFieldChecker.ValidateWorkspace
        Public Sub Validate(Fields As IFields, <Out> ByRef [Error] As IEnumFieldError, <Out> ByRef fixedFields As IFields) Implements IFieldChecker.Validate
            Dim shapefile = TypeOf ValidateWorkspace Is GdbWorkspace AndAlso DirectCast(ValidateWorkspace, GdbWorkspace).Kind = GdbKind.Shapefile
            Dim result As New FieldsClass()
            Dim errors As New List(Of IFieldError)
            Dim used As New HashSet(Of String)(StringComparer.OrdinalIgnoreCase)
            For i = 0 To Fields.FieldCount - 1
                Dim f = DirectCast(DirectCast(Fields.Field(i), IClone).Clone(), FieldClass)
                Dim kind = esriFieldNameErrorType.esriNoFieldError
                ' This stub does not check for SQL reserved words, which the ArcObjects field
                ' checker reports as esriSQLReservedWord.
                Dim name = New String(f.Name.Select(Function(c) If(Char.IsLetterOrDigit(c) OrElse c = "_"c, c, "_"c)).ToArray())
                If name <> f.Name Then kind = esriFieldNameErrorType.esriInvalidCharacter
                If name.Length > 0 AndAlso Char.IsDigit(name(0)) Then name = "_" & name : kind = esriFieldNameErrorType.esriInvalidCharacter
                If shapefile AndAlso name.Length > 10 Then name = name.Substring(0, 10) : kind = esriFieldNameErrorType.esriInvalidFieldNameLength
                Dim n = 1, unique = name
                While Not used.Add(unique)
                    unique = If(shapefile AndAlso name.Length > 8, name.Substring(0, 8), name) & "_" & n
                    n += 1
                    kind = esriFieldNameErrorType.esriDuplicatedFieldName
                End While
                f.Name = unique
                If kind <> esriFieldNameErrorType.esriNoFieldError Then errors.Add(New GdbFieldError With {.FieldError = kind, .FieldIndex = i})
                result.AddField(f)
            Next
            fixedFields = result
            [Error] = If(errors.Count = 0, Nothing, New GdbEnumFieldError(errors))
        End Sub

        Private Class GdbFieldError
            Implements IFieldError
            Public Property FieldError As esriFieldNameErrorType Implements IFieldError.FieldError
            Public Property FieldIndex As Integer Implements IFieldError.FieldIndex
        End Class

        Private Class GdbEnumFieldError
            Inherits ListEnumerator(Of IFieldError)
            Implements IEnumFieldError
            Public Sub New(items As List(Of IFieldError))
                MyBase.New(items)
            End Sub
            Public Function [Next]() As IFieldError Implements IEnumFieldError.Next
                Return NextItem()
            End Function
            Public Sub Reset() Implements IEnumFieldError.Reset
                ResetPosition()
            End Sub
        End Class
    End Class
End Namespace
