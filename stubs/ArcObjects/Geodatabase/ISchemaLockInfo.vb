' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ISchemaLockInfo.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Schema lock type declaration.
    ''' </summary>
    <ComImport, Guid("057b461b-6fc1-adee-d8f6-ad1684eb4804"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISchemaLockInfo
        ReadOnly Property SchemaLockType As esriSchemaLock
    End Interface
End Namespace
