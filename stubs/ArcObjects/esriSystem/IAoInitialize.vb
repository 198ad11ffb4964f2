' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IAoInitialize.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("5d522a70-1c6e-0006-74ec-d4ed7ab6c314"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IAoInitialize
        Function Initialize(ProductCode As esriLicenseProductCode) As esriLicenseStatus
        Sub Shutdown()
    End Interface
End Namespace
