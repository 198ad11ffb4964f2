' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFieldError.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Field validation error details.
    ''' </summary>
    <ComImport, Guid("424ca0d1-a21f-1b45-a288-37b18754a5f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFieldError
        ReadOnly Property FieldError As esriFieldNameErrorType
        ReadOnly Property FieldIndex As Integer
    End Interface
End Namespace
