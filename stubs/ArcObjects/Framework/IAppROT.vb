' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IAppROT.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("bb6b7ecc-a477-ad8e-5461-f22a0c9787c4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IAppROT
    End Interface
End Namespace
