' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IVariantStream.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("93235881-6a23-a874-5500-627a160da70b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IVariantStream
        Function Read() As Object
        Sub Write(Value As Object)
    End Interface
End Namespace
