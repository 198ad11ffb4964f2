' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CatalogUI.IGxApplication.

Namespace ESRI.ArcGIS.CatalogUI
    <ComImport, Guid("c41615eb-d838-f898-0edb-f4c4d0bc7254"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxApplication
    End Interface
End Namespace
