' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IExtensionManager.

Namespace ESRI.ArcGIS.esriSystem
    ''' <summary>
    ''' Lacks ArcObjects' ExtensionCLSID property.
    ''' </summary>
    <ComImport, Guid("59229ff2-7bac-5c38-522f-f71a91e46493"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IExtensionManager
        ReadOnly Property ExtensionCount As Integer
        ReadOnly Property Extension(Index As Integer) As IExtension
        Function FindExtension(nameOrID As Object) As IExtension
    End Interface
End Namespace
