' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IMemoryBlobStreamVariant.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("a257aa18-a9a9-aff7-ae1a-a784b14fdebf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMemoryBlobStreamVariant
        Sub ExportToVariant(<Out> ByRef Value As Object)
        Sub ImportFromVariant(Value As Object)
    End Interface
End Namespace
