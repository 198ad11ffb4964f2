' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ISubtypes.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Per-subtype defaults and domains declaration.
    ''' </summary>
    <ComImport, Guid("3413bf60-e849-d42e-bf0c-89ddd938764d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISubtypes
        ReadOnly Property DefaultValue(SubtypeCode As Integer, FieldName As String) As Object
        ReadOnly Property Domain(SubtypeCode As Integer, FieldName As String) As IDomain
    End Interface
End Namespace
