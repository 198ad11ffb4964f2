' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FieldClass
        Implements IField, IFieldEdit, IClone

        Public Sub New()
            IsNullable = True
            Editable = True
        End Sub

        Public WriteOnly Property Name_2 As String Implements IFieldEdit.Name_2
            Set(value As String)
                If String.IsNullOrEmpty(AliasName) OrElse AliasName = Name Then AliasName = value
                Name = value
            End Set
        End Property
        Public WriteOnly Property AliasName_2 As String Implements IFieldEdit.AliasName_2
            Set(value As String)
                AliasName = value
            End Set
        End Property
        Public WriteOnly Property Type_2 As esriFieldType Implements IFieldEdit.Type_2
            Set(value As esriFieldType)
                Type = value
            End Set
        End Property
        Public WriteOnly Property Length_2 As Integer Implements IFieldEdit.Length_2
            Set(value As Integer)
                Length = value
            End Set
        End Property
        Public WriteOnly Property IsNullable_2 As Boolean Implements IFieldEdit.IsNullable_2
            Set(value As Boolean)
                IsNullable = value
            End Set
        End Property
        Public WriteOnly Property DefaultValue_2 As Object Implements IFieldEdit.DefaultValue_2
            Set(value As Object)
                DefaultValue = value
            End Set
        End Property
        Public WriteOnly Property GeometryDef_2 As IGeometryDef Implements IFieldEdit.GeometryDef_2
            Set(value As IGeometryDef)
                GeometryDef = value
            End Set
        End Property
        Public WriteOnly Property Domain_2 As IDomain Implements IFieldEdit.Domain_2
            Set(value As IDomain)
                Domain = value
            End Set
        End Property

        ''' <summary>A copy of the field (the domain and the geometry definition are shared).</summary>
        Public Function Clone() As IClone Implements IClone.Clone
            Return New FieldClass With {.Name = Name, .AliasName = AliasName, .Type = Type, .Length = Length, .IsNullable = IsNullable,
                                        .Editable = Editable, .DefaultValue = DefaultValue, .Domain = Domain, .GeometryDef = GeometryDef}
        End Function

        Public Sub Assign(src As IClone) Implements IClone.Assign
            Dim f = DirectCast(src, IField)
            Name = f.Name : AliasName = f.AliasName : Type = f.Type : Length = f.Length : IsNullable = f.IsNullable
            Editable = f.Editable : DefaultValue = f.DefaultValue : Domain = f.Domain : GeometryDef = f.GeometryDef
        End Sub

        Public Function IsEqual(other As IClone) As Boolean Implements IClone.IsEqual
            Dim f = TryCast(other, IField)
            Return f IsNot Nothing AndAlso String.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase) AndAlso f.Type = Type AndAlso f.Length = Length
        End Function

        Public Function IsIdentical(other As IClone) As Boolean Implements IClone.IsIdentical
            Return other Is Me
        End Function

        Public Property Name As String Implements IField.Name
        Public Property AliasName As String Implements IField.AliasName
        Public Property Type As esriFieldType Implements IField.Type
        Public Property Length As Integer Implements IField.Length
        Public Property IsNullable As Boolean Implements IField.IsNullable
        Public Property Editable As Boolean Implements IField.Editable
        Public Property DefaultValue As Object Implements IField.DefaultValue
        Public Property Domain As IDomain Implements IField.Domain
        Public Property GeometryDef As IGeometryDef Implements IField.GeometryDef
    End Class
End Namespace
