' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IComPropertyPageSite.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("b52a5b98-b3d0-2c29-6237-d4b9441aa3c9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IComPropertyPageSite
        Sub PageChanged()
    End Interface
End Namespace
