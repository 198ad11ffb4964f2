' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IEnumSchemaLockInfo.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Schema lock enumerator declaration.
    ''' </summary>
    <ComImport, Guid("ec8c933b-45af-0ef7-de28-2cfb02686ec8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumSchemaLockInfo
        Function [Next]() As ISchemaLockInfo
        Sub Reset()
    End Interface
End Namespace
