' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IGxObject.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("b92b9198-c7b6-1c7e-b26d-3514d7ff6e06"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxObject
    End Interface
End Namespace
