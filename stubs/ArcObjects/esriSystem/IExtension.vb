' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IExtension.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("a4595aa2-1f77-ae13-7746-36406bd1484e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IExtension
        ReadOnly Property Name As String
        Sub Startup(ByRef initializationData As Object)
        Sub Shutdown()
    End Interface
End Namespace
