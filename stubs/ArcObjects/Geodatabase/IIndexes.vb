' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IIndexes.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Index collection that lacks ArcObjects' FindIndex.
    ''' </summary>
    <ComImport, Guid("e699ce80-6b83-322f-9370-47f04ab3d943"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IIndexes
        ReadOnly Property IndexCount As Integer
        ReadOnly Property Index(i As Integer) As IIndex
        Function FindIndexesByFieldName(FieldName As String) As IEnumIndex
    End Interface
End Namespace
