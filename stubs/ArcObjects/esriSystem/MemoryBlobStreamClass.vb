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

        ''' <summary>Appends the cb bytes starting at pv to the stream's bytes.</summary>
        Public Sub RemoteWrite(ByRef pv As Byte, cb As UInteger, <Out> ByRef pcbWritten As UInteger) Implements IMemoryBlobStream.RemoteWrite
            Dim before = If(TryCast(_value, Byte()), New Byte() {})
            Dim bytes(CInt(before.Length + cb) - 1) As Byte
            before.CopyTo(bytes, 0)
            If cb > 0 Then System.Runtime.CompilerServices.Unsafe.CopyBlock(bytes(before.Length), pv, cb)
            _value = bytes
            pcbWritten = cb
        End Sub
        Public Sub Commit(grfCommitFlags As UInteger) Implements IMemoryBlobStream.Commit
        End Sub
    End Class
End Namespace
