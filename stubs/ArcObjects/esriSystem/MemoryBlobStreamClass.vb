' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.MemoryBlobStreamClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class MemoryBlobStreamClass
        Implements IMemoryBlobStream, IMemoryBlobStreamVariant

        Private _value As Object

        Public Sub ImportFromVariant(Value As Object) Implements IMemoryBlobStreamVariant.ImportFromVariant
            _value = Value
        End Sub

        Public Sub ExportToVariant(<Out> ByRef Value As Object) Implements IMemoryBlobStreamVariant.ExportToVariant
            Value = _value
        End Sub

        Public Sub RemoteWrite(ByRef pv As Byte, cb As UInteger, <Out> ByRef pcbWritten As UInteger) Implements IMemoryBlobStream.RemoteWrite
        End Sub
        Public Sub Commit(grfCommitFlags As UInteger) Implements IMemoryBlobStream.Commit
        End Sub
    End Class
End Namespace
