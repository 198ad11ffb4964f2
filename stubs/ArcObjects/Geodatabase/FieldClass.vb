' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FieldClass
        Implements IField, IFieldEdit

        Private ReadOnly _bag As New Dictionary(Of String, Object)
        Public Property Name As String Implements IField.Name
        Public Property AliasName As String Implements IField.AliasName
        Public Property Type As esriFieldType Implements IField.Type
        Public Property Length As Integer Implements IField.Length
        Public Property IsNullable As Boolean Implements IField.IsNullable
        Public Property Editable As Boolean Implements IField.Editable
        Public Property DefaultValue As Object Implements IField.DefaultValue
        Public Property Domain As IDomain Implements IField.Domain
        Public Property GeometryDef As IGeometryDef Implements IField.GeometryDef
        Public WriteOnly Property Name_2() As String Implements IFieldEdit.Name_2
            Set(value__ As String)
                StandInBag.PutValue(_bag, value__, "Name_2")
            End Set
        End Property
        Public WriteOnly Property AliasName_2() As String Implements IFieldEdit.AliasName_2
            Set(value__ As String)
                StandInBag.PutValue(_bag, value__, "AliasName_2")
            End Set
        End Property
        Public WriteOnly Property Type_2() As esriFieldType Implements IFieldEdit.Type_2
            Set(value__ As esriFieldType)
                StandInBag.PutValue(_bag, value__, "Type_2")
            End Set
        End Property
        Public WriteOnly Property Length_2() As Integer Implements IFieldEdit.Length_2
            Set(value__ As Integer)
                StandInBag.PutValue(_bag, value__, "Length_2")
            End Set
        End Property
        Public WriteOnly Property IsNullable_2() As Boolean Implements IFieldEdit.IsNullable_2
            Set(value__ As Boolean)
                StandInBag.PutValue(_bag, value__, "IsNullable_2")
            End Set
        End Property
        Public WriteOnly Property DefaultValue_2() As Object Implements IFieldEdit.DefaultValue_2
            Set(value__ As Object)
                StandInBag.PutValue(_bag, value__, "DefaultValue_2")
            End Set
        End Property
        Public WriteOnly Property GeometryDef_2() As IGeometryDef Implements IFieldEdit.GeometryDef_2
            Set(value__ As IGeometryDef)
                StandInBag.PutValue(_bag, value__, "GeometryDef_2")
            End Set
        End Property
        Public WriteOnly Property Domain_2() As IDomain Implements IFieldEdit.Domain_2
            Set(value__ As IDomain)
                StandInBag.PutValue(_bag, value__, "Domain_2")
            End Set
        End Property
    End Class
End Namespace
