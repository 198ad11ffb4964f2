' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ISchemaLock.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Schema lock change and query.
    ''' </summary>
    <ComImport, Guid("9a650ac4-4ce7-7f30-703e-294ee5035a0b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISchemaLock
        Sub ChangeSchemaLock(schemaLock As esriSchemaLock)
        Sub GetCurrentSchemaLocks(<Out> ByRef SchemaLockInfo As IEnumSchemaLockInfo)
    End Interface
End Namespace
