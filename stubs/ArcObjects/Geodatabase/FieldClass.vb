' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FieldClass
        Implements Field, IField, IFieldEdit

        Public Property Name As String Implements IField.Name
        Public Property AliasName As String Implements IField.AliasName
        Public Property Type As esriFieldType Implements IField.Type
        Public Property Length As Integer Implements IField.Length
        Public Property IsNullable As Boolean Implements IField.IsNullable
        Public Property Editable As Boolean Implements IField.Editable
        Public Property DefaultValue As Object Implements IField.DefaultValue
    End Class
End Namespace
