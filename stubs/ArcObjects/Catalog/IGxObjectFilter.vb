' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IGxObjectFilter.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("12248ac8-aedc-f029-42ba-60d6dc9b523c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxObjectFilter
    End Interface
End Namespace
