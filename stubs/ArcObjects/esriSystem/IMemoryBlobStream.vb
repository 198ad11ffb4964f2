' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IMemoryBlobStream.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("86e16a58-a34a-e888-1f4e-4246d1afa748"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMemoryBlobStream
        Sub RemoteWrite(ByRef pv As Byte, cb As UInteger, <Out> ByRef pcbWritten As UInteger)
        Sub Commit(grfCommitFlags As UInteger)
    End Interface
End Namespace
