' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IExtensionManager.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("59229ff2-7bac-5c38-522f-f71a91e46493"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IExtensionManager
    End Interface
End Namespace
