' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFieldsEdit.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Field collection editing declaration.
    ''' </summary>
    <ComImport, Guid("949ac2ef-403c-c3de-2d42-c6f8a7a75930"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFieldsEdit
        Inherits IFields
        Sub AddField(Field As IField)
        WriteOnly Property FieldCount_2 As Integer
        Shadows WriteOnly Property Field(i As Integer) As IField
    End Interface
End Namespace
