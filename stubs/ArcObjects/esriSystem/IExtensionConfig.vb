' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IExtensionConfig.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("3990dfbe-d18e-a3e0-4f4a-a50f8a7d3e2d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IExtensionConfig
        ReadOnly Property ProductName As String
        ReadOnly Property Description As String
        Property State As esriExtensionState
    End Interface
End Namespace
