' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.MemoryBlobStreamClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class MemoryBlobStreamClass
        Implements MemoryBlobStream, IMemoryBlobStream, IMemoryBlobStreamVariant

        Public Sub ExportToVariant(<Out> ByRef Value As Object) Implements IMemoryBlobStreamVariant.ExportToVariant
        End Sub
        Public Sub ImportFromVariant(Value As Object) Implements IMemoryBlobStreamVariant.ImportFromVariant
        End Sub
    End Class
End Namespace
