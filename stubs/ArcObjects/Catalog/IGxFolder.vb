' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IGxFolder.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("e51e2224-a348-4c63-6b06-bea18fc24d3d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxFolder
    End Interface
End Namespace
